/*
 * An attribute whose constructor takes a Type and discards it, storing nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
