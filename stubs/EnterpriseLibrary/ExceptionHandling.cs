// Stand-in for Microsoft Enterprise Library's Exception Handling Application Block
// (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling), which NuGet does not serve: the
// ExceptionPolicy.HandleException that Lorrolio.CRMS.Common.ExceptionManager calls. A policy is
// configured in the section "exceptionHandling" (<policies><add name=".." postHandlingAction=".."/>);
// each handled exception is logged, and the answer says whether the caller should rethrow.
using System;
using System.Configuration;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public enum PostHandlingAction { None, NotifyRethrow, ThrowNewException }

    public class ExceptionPolicyElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name { get { return (string)this["name"]; } }

        [ConfigurationProperty("postHandlingAction", DefaultValue = PostHandlingAction.NotifyRethrow)]
        public PostHandlingAction PostHandlingAction { get { return (PostHandlingAction)this["postHandlingAction"]; } }
    }

    [ConfigurationCollection(typeof(ExceptionPolicyElement))]
    public class ExceptionPolicyCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() { return new ExceptionPolicyElement(); }
        protected override object GetElementKey(ConfigurationElement element) { return ((ExceptionPolicyElement)element).Name; }
        public ExceptionPolicyElement Get(string name) { return (ExceptionPolicyElement)BaseGet(name); }
    }

    public class ExceptionHandlingSettings : ConfigurationSection
    {
        [ConfigurationProperty("policies")]
        public ExceptionPolicyCollection Policies { get { return (ExceptionPolicyCollection)this["policies"]; } }
    }

    public class ExceptionHandlingException : Exception
    {
        public ExceptionHandlingException(string message) : base(message) { }
    }

    public static class ExceptionPolicy
    {
        /// <returns>true when the policy recommends that the caller rethrow the exception.</returns>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            ExceptionHandlingSettings settings = ConfigurationManager.GetSection("exceptionHandling") as ExceptionHandlingSettings;
            ExceptionPolicyElement policy = settings == null ? null : settings.Policies.Get(policyName);
            if (policy == null)
                throw new ExceptionHandlingException("The exception policy '" + policyName + "' is not configured.");
            Logging.Logger.Write(exceptionToHandle.ToString(), policyName, -1, 0, TraceEventType.Error);
            if (policy.PostHandlingAction == PostHandlingAction.ThrowNewException)
                throw new ExceptionHandlingException(exceptionToHandle.Message);
            return policy.PostHandlingAction == PostHandlingAction.NotifyRethrow;
        }
    }
}
