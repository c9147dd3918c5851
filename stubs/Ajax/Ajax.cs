// Stand-in for the "Ajax.NET" library that the pages were written against (Ajax.Utility,
// Ajax.AjaxMethodAttribute, Ajax.HttpSessionStateRequirement). It is not that library: a page
// registers its type, and a POST to the page that names one of the type's [AjaxMethod] methods
// (field "ajax_method", arguments "a0", "a1", ... as JSON) is answered with the method's result;
// any other request gets the client object `Ajax` (ajax.js) once. The fields come URL-encoded in
// a text/plain body, not as a form, so that request validation leaves the arguments' text alone.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }

        public AjaxMethodAttribute(HttpSessionStateRequirement requirement)
        {
            Requirement = requirement;
        }

        public HttpSessionStateRequirement Requirement { get; private set; }
    }

    public static class Utility
    {
        private static string script;

        public static void RegisterTypeForAjax(Type type)
        {
            HttpContext context = HttpContext.Current;
            Page page = context.Handler as Page;
            string name = Fields(context)["ajax_method"];
            MethodInfo method = name == null ? null : type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (method != null && method.IsDefined(typeof(AjaxMethodAttribute), true))
            {
                Invoke(context, page, type, method);
            }
            else if (page != null)
            {
                if (script == null)
                {
                    using (StreamReader reader = new StreamReader(typeof(Utility).Assembly.GetManifestResourceStream("Ajax.ajax.js")))
                    {
                        script = reader.ReadToEnd();
                    }
                }
                page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "Ajax", script, true);
            }
        }

        // The call's fields, read once a request (a page may register several types).
        private static NameValueCollection Fields(HttpContext context)
        {
            NameValueCollection fields = context.Items[typeof(Utility)] as NameValueCollection;
            if (fields == null)
            {
                string body = "";
                if (context.Request.HttpMethod == "POST" && context.Request.ContentType.StartsWith("text/plain"))
                {
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, System.Text.Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                }
                fields = HttpUtility.ParseQueryString(body);
                context.Items[typeof(Utility)] = fields;
            }
            return fields;
        }

        private static void Invoke(HttpContext context, Page page, Type type, MethodInfo method)
        {
            HttpResponse response = context.Response;
            string text;
            string contentType = "text/plain";
            int status = 200;
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    string raw = Fields(context)["a" + i];
                    args[i] = raw == null ? null : JToken.Parse(raw).ToObject(parameters[i].ParameterType);
                }
                object target = method.IsStatic ? null : type.IsInstanceOfType(page) ? page : Activator.CreateInstance(type);
                object result = method.Invoke(target, args);
                text = result as string ?? JsonConvert.SerializeObject(result);
                if (!(result is string))
                {
                    contentType = "application/json";
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                status = 500;
                text = ex.Message;
            }
            response.Clear();
            response.StatusCode = status;
            response.ContentType = contentType;
            response.Write(text);
            response.End();
        }
    }
}
