/*
 * Extension methods that load a user control by virtual path and can copy values onto it from the
 * public properties of any object. The control is then rendered straight into the hosting page's
 * response output.
 */
namespace PromoNet {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Web.UI;

    public static class IncludeHelper {
        public static void Include(this TemplateControl host, string virtualPath) {
            host.Include(virtualPath, null);
        }
        public static void Include(this TemplateControl host, string virtualPath, object properties){
            string resolvedPath = host.ResolveUrl(virtualPath);
            Control control = host.LoadControl(resolvedPath);

            if (properties != null) {
                Type controlType = control.GetType();

                foreach (PropertyInfo param in properties.GetType().GetProperties()) {
                    // Matching is case-insensitive and covers public instance properties and
                    // fields; if several members differ only by case, FirstOrDefault takes the
                    // first.
                    MemberInfo member = controlType.GetMember(param.Name, MemberTypes.Property | MemberTypes.Field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).FirstOrDefault();

                    PropertyInfo prop = member as PropertyInfo;
                    if (prop != null) {
                        prop.SetValue(control, param.GetValue(properties, null), null);
                    } else {
                        FieldInfo field = member as FieldInfo;
                        if (field != null) {
                            field.SetValue(control, param.GetValue(properties, null));
                        } else {
                            // A source property with no matching target member stops the include
                            // before anything is rendered.
                            throw new System.ArgumentException("There is no property of field with that name on the target control.", param.Name);
                        }
                    }
                }
            }

            // The control renders at once at the call site and is never added to the page's
            // control tree.
            using (HtmlTextWriter writer = new HtmlTextWriter(host.Page.Response.Output)) {
                control.RenderControl(writer);
            }
        }
    }
}
