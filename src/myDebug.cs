/*
 * Logging helpers over Unity's Debug. ProtoLog writes one line per message, listing its public
 * fields and readable properties, and uses Format to print list values item by item.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Text;

public class myDebug
{
	/// <summary>
	/// The tag is accepted but not printed.
	/// </summary>
	public static void Log(string message, string tag)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	public static void LogError(string message, string tag)
	{
		Debug.LogError(message);
	}

	/// <summary>
	/// Direction 2, which the reply models pass, gives the prefix "&lt;&lt; ", and any other value
	/// gives "&gt;&gt; ".
	/// </summary>
	public static void ProtoLog(int id, object message, int dir)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(dir == 2 ? "<< " : ">> ").Append(id).Append(' ').Append(message.GetType().Name).Append(" {");
		foreach (MemberInfo member in message.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
		{
			object value;
			if (member is FieldInfo)
				value = ((FieldInfo)member).GetValue(message);
			else if (member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length == 0)
				value = ((PropertyInfo)member).GetValue(message, null);
			else
				continue;
			sb.Append(' ').Append(member.Name).Append('=').Append(Format(value));
		}
		Debug.Log(sb.Append(" }").ToString());
	}

	static string Format(object value)
	{
		// Strings are IEnumerable too, so they are caught here and kept whole rather than split
		// into characters.
		if (value == null || value is string || !(value is IEnumerable))
			return value == null ? "null" : value.ToString();
		StringBuilder sb = new StringBuilder("[");
		foreach (object item in (IEnumerable)value)
			sb.Append(sb.Length > 1 ? ", " : "").Append(item);
		return sb.Append(']').ToString();
	}
}
