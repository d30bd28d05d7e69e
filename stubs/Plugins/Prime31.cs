// Stand-in for the Prime31 plugins' shared helpers (Prime31.Utils): logObject logs an object,
// written as JSON when it is a dictionary or a list.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(ToJson(obj)); }

		static string ToJson(object obj)
		{
			var sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object obj)
		{
			if (obj == null) { sb.Append("null"); return; }
			if (obj is string) { WriteString(sb, (string)obj); return; }
			if (obj is bool) { sb.Append((bool)obj ? "true" : "false"); return; }
			var dict = obj as IDictionary;
			if (dict != null)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in dict)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, Convert.ToString(e.Key, CultureInfo.InvariantCulture));
					sb.Append(':');
					Write(sb, e.Value);
				}
				sb.Append('}');
				return;
			}
			var list = obj as IEnumerable;
			if (list != null)
			{
				sb.Append('[');
				bool first = true;
				foreach (object o in list)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(sb, o);
				}
				sb.Append(']');
				return;
			}
			if (obj is IConvertible && !(obj is char) && !(obj is Enum))
			{
				sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
				return;
			}
			WriteString(sb, obj.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
