/*
 * Lazily creates one instance of T per closed type with Activator; RleaseSingleton drops it so the
 * next request builds a new one.
 */
using System;

public class TSingleton<T>
{
	private static T instance = default(T);

	public static T GetSingleton()
	{
		if (instance == null)
		{
			instance = Activator.CreateInstance<T>();
		}
		return instance;
	}

	public static void RleaseSingleton()
	{
		instance = default(T);
	}
}
