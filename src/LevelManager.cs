using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a static instance that the last object to wake writes, so with several in a scene only the
/// final one is reachable.
/// </summary>
public class LevelManager : MonoBehaviour
{

    public static LevelManager instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
