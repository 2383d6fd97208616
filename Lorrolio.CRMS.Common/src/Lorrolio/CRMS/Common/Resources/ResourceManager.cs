/*
 * Exposes one shared ResourceManager bound to the ResourceText resources embedded in this
 * assembly. It is created once, when the class is first used.
 */
using System.Reflection;
using System.Resources;

namespace Lorrolio.CRMS.Common.Resources
{
    public sealed class ResourceManager
    {
        private static System.Resources.ResourceManager res = new System.Resources.ResourceManager("Lorrolio.CRMS.Common.Resources.ResourceText", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Resource文件管理器
        /// </summary>
        public static System.Resources.ResourceManager Resource
        {
            get { return res; }
        }
    }
}
