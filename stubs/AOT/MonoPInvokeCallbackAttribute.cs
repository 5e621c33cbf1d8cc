// Stand-in for Unity's AOT attribute that marks a managed method a native plug-in calls back.
using System;

namespace AOT
{
    [AttributeUsage( AttributeTargets.Method )]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute( Type type ) { }
    }
}
