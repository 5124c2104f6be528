/*
 * Four tool enumerations, a general one and one each for levels 1, 2 and 4, each ending with None.
 */
using UnityEngine;

/// <summary>
/// Members take integer values in declaration order from zero, so inserting or reordering them
/// changes those values.
/// </summary>
public enum Tool
{
    Band,
    TapOnBand,
    TapOnHand,
    Cotton,
    SalineCanel,
    AttachTestTube,
    RemoveTestTube,
    RemoveBand,
    RemoveSalineCanel,
    EarBud,
    blood,
    None
}

public enum ToolLevel1
{
    Injection,
    Needle,
    Ampule,
    Cotton,
    PushInjection,
    EarBud,
    None
}

public enum ToolLevel2
{
    Injection,
    AttachAmpule,
    Saline,
    AttachInjection,
    PushInjection,
    TapOnHand,
    Cotton,
    Syringe,
    BandAid,
    Clock,
    None
}

public enum ToolLevel4
{
    Injection,
    Ampule,
    Microscope,
    Spray,
    PushInjection,
    PullInjection,
    Ointment,
    UvulaTool,
    None
}
