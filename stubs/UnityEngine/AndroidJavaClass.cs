// Stand-in for Unity's UnityEngine.AndroidJavaClass (calls into Android Java code): this is not Android, so a call is only printed.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("[AndroidJavaClass] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        // Unity releases the Java reference here; there is none to release.
        public void Dispose()
        {
        }
    }
}
