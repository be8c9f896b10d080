using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Creates objects of types given by type or by type name.
    /// </summary>
    public static class StiActivator
    {
        #region Methods
        public static object CreateObject(Type type)
        {
            return Activator.CreateInstance(type, true);
        }

        public static object CreateObject(Type type, params object[] arguments)
        {
            if (arguments == null || arguments.Length == 0)
                return CreateObject(type);

            return Activator.CreateInstance(type, arguments);
        }

        /// <summary>
        /// Creates an object of the named type; the name is looked up by StiTypeFinder.
        /// </summary>
        public static object CreateObject(string typeName)
        {
            return CreateObject(StiTypeFinder.GetType(typeName, true));
        }

        public static object CreateObject(string typeName, params object[] arguments)
        {
            return CreateObject(StiTypeFinder.GetType(typeName, true), arguments);
        }
        #endregion
    }
}
