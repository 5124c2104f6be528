using System;

/// <summary>
/// marks a static method that native code may call back into.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute {
	/// <summary>
	/// The type argument is accepted but not kept; the attribute only marks the method.
	/// </summary>
	public MonoPInvokeCallbackAttribute(Type type){
	}
}
