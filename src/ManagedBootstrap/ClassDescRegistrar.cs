/*
 * Builds class descriptions from each concrete ClassDescFactory the loader announces, wraps each
 * one and keeps it until disposal. The builder subscribes HandleTypeLoaded at startup and
 * unsubscribes it before calling Dispose.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

using AssemblyLoader;
using HostApplication;
using ManagedServices;
using UiViewModels.Actions;

namespace ManagedBootstrap
{
    internal partial class ClassDescRegistrar:IDisposable
    {

        #region Constructor

        public ClassDescRegistrar()
        {
        }

        #endregion

        #region Event handlers

        public void HandleTypeLoaded(object sender, TypeLoadedEventArgs e)
        {
            //check if the type is a class description factory
            //if it is, then get its constructor and register the class descriptors
            Type classDescFactoryType = typeof(ClassDescFactory);
            // Abstract factories are skipped: even a public constructor of theirs cannot be invoked.
            if (classDescFactoryType.IsAssignableFrom(e.LoadedType) && false == e.LoadedType.IsAbstract)
            {
                // Only a public parameterless constructor is used; a factory without one is
                // silently skipped.
                ConstructorInfo ctor = e.LoadedType.GetConstructor(Type.EmptyTypes);
                if (null != ctor)
                {
                    RegisterClassDescs((ClassDescFactory)(ctor.Invoke(null)));
                }
            }
          
        }

        #endregion

        private void RegisterClassDescs(ClassDescFactory factory)
        {
            // Every description from the factory is wrapped and appended, so the same factory
            // loaded twice adds its descriptions twice.
            foreach (IClassDesc classDesc in factory.CreateClassDescs())
            {
                mClassDescList.Add(new ClassDescWrapper(classDesc));
            }
        }

        /// <summary>
        /// Owns the wrappers; Dispose releases them.
        /// </summary>
        private List<ClassDescWrapper> mClassDescList = new List<ClassDescWrapper>();

        #region Manual disposal pattern
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each wrapper is disposed before the list is emptied, and null entries are
                // skipped.
                foreach (ClassDescWrapper classDesc in mClassDescList)
                {
                    if (null != classDesc)
                    {
                        classDesc.Dispose();
                    }
                }
                mClassDescList.Clear();
            }
        }
        #endregion
    }
}
