/*
 * Lets a page control expose its [AjaxMethod] methods to browser script through posts back to the
 * same page URL. Register must run on every request. On an ordinary request it builds and
 * registers a script that defines Ajax_CallBack and one client object. When the posted
 * Ajax_CallBackType equals clientName, it instead invokes the named method by reflection, writes a
 * small JSON object and ends the response. Arguments travel as Ajax_CallBackArgument0..n and are
 * converted to the parameter types using the invariant culture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Lorrolio.CRMS.Common.Ajax
{
	/// <summary>
	/// 注册控件的 AJAX 方法: 客户端得到名为 clientName 的对象, 其每个 [AjaxMethod] 方法以
	/// clientName.Method(id, 参数..., callback) 调用, 同步时返回 { value, error }; 回调请求由
	/// Register 在服务器端执行对应方法并输出其结果.
	/// </summary>
	public static class AjaxManager
	{
		public static void Register(Control control, string clientName)
		{
			HttpContext context = HttpContext.Current;
			HttpRequest request = context.Request;
			// Matching on clientName lets several controls register on one page, each serving only
			// its own callbacks.
			if (request.Form["Ajax_CallBackType"] == clientName)
			{
				string methodName = request.Form["Ajax_CallBackMethod"];
				string result;
				try
				{
					MethodInfo method = FindMethod(control.GetType(), methodName);
					ParameterInfo[] parameters = method.GetParameters();
					object[] args = new object[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
					{
						// The client sends null arguments as "". An empty or missing value for a
						// value-type parameter throws, and the catch below turns that into an
						// error reply.
						args[i] = Convert.ChangeType(request.Form["Ajax_CallBackArgument" + i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
					}
					object value = method.Invoke(control, args);
					// The result always goes out through ToString, so 5 arrives as "5" and null
					// arrives as JSON null.
					result = "{\"value\":" + Quote(value == null ? null : value.ToString()) + ",\"error\":null}";
				}
				catch (Exception ex)
				{
					// Reflection wraps the method's own exception; unwrapping it reports that
					// exception's message instead of the wrapper's.
					Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
					result = "{\"value\":null,\"error\":" + Quote(inner.Message) + "}";
				}
				HttpResponse response = context.Response;
				response.Clear();
				response.ContentType = "text/plain";
				response.Write(result);
				// End stops the page, so no markup follows the JSON.
				response.End();
				return;
			}

			StringBuilder script = new StringBuilder();
			script.Append("<script type=\"text/javascript\">\r\n");
			script.Append("function Ajax_CallBack(type, id, method, args, callback) {\r\n");
			script.Append("  var body = 'Ajax_CallBackType=' + encodeURIComponent(type) + '&Ajax_CallBackID=' + encodeURIComponent(id || '') + '&Ajax_CallBackMethod=' + encodeURIComponent(method);\r\n");
			script.Append("  for (var i = 0; i < args.length; i++) body += '&Ajax_CallBackArgument' + i + '=' + encodeURIComponent(args[i] == null ? '' : args[i]);\r\n");
			script.Append("  var x = new XMLHttpRequest();\r\n");
			// Without a callback the request is synchronous, and the parsed reply is returned
			// directly.
			script.Append("  x.open('POST', window.location.href, callback != null);\r\n");
			script.Append("  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');\r\n");
			script.Append("  if (callback != null) { x.onreadystatechange = function () { if (x.readyState == 4) callback(JSON.parse(x.responseText)); }; x.send(body); return null; }\r\n");
			script.Append("  x.send(body);\r\n");
			script.Append("  return JSON.parse(x.responseText);\r\n");
			script.Append("}\r\n");
			script.Append("var ").Append(clientName).Append(" = {");
			bool first = true;
			foreach (MethodInfo method in control.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				AjaxMethodAttribute attribute = (AjaxMethodAttribute)Attribute.GetCustomAttribute(method, typeof(AjaxMethodAttribute));
				if (attribute == null)
				{
					continue;
				}
				StringBuilder args = new StringBuilder();
				for (int i = 0; i < method.GetParameters().Length; i++)
				{
					// Client parameters are named a0, a1 and so on; two parameters give "a0, a1".
					args.Append(args.Length == 0 ? "" : ", ").Append("a" + i);
				}
				script.Append(first ? "\r\n  " : ",\r\n  ");
				// ClientSideName renames only the client property. The posted name stays the
				// server method name, which FindMethod looks up.
				script.Append(attribute.ClientSideName ?? method.Name).Append(": function (id").Append(args.Length == 0 ? "" : ", ").Append(args);
				script.Append(", callback) { return Ajax_CallBack('").Append(clientName).Append("', id, '").Append(method.Name).Append("', [").Append(args).Append("], callback); }");
				first = false;
			}
			script.Append("\r\n};\r\n</script>\r\n");
			// Keyed by type and clientName, so a second Register under the same name adds no
			// second script.
			if (!control.Page.ClientScript.IsClientScriptBlockRegistered(typeof(AjaxManager), clientName))
			{
				control.Page.ClientScript.RegisterClientScriptBlock(typeof(AjaxManager), clientName, script.ToString());
			}
		}

		private static MethodInfo FindMethod(Type type, string name)
		{
			// Only public instance methods with the attribute are callable. The first name match
			// wins, so overloads are not told apart.
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (method.Name == name && Attribute.IsDefined(method, typeof(AjaxMethodAttribute)))
				{
					return method;
				}
			}
			throw new MissingMethodException(type.Name, name);
		}

		private static string Quote(string value)
		{
			if (value == null)
			{
				return "null";
			}
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in value)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ' || c == '\u2028' || c == '\u2029') sb.AppendFormat("\\u{0:x4}", (int)c);
				else sb.Append(c);
			}
			return sb.Append('"').ToString();
		}
	}
}
