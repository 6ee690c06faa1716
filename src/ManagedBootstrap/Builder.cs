/*
 * Starts one builder for the host and feeds it every type the loader announces. Each handler
 * checks whether the loaded type is a concrete implementation of its interface, gets an instance
 * from a public static Instance property, a singleton access method or a public parameterless
 * constructor, and turns the resulting actions into entries in native per-category tables. Dynamic
 * creators are kept, and their later ActionItemCreated events feed into the same tables. A
 * class-description registrar shares the loader event. AssemblyStartup must run before Instance is
 * non-null, and Dispose undoes every subscription.
 */
using System;
using System.Collections.Generic;

using ManagedServices;
using UiViewModels.Actions;

namespace ManagedBootstrap
{
	public partial class Builder: IDisposable
	{
		#region Singleton setup
		/// <summary>
		/// Null before AssemblyStartup and again after AssemblyShutdown.
		/// </summary>
		private static Builder sInstance;
		/// <summary>
		/// Called by the host: creates the one builder and hands it every type the loader
		/// announces.
		/// </summary>
		public static void AssemblyStartup()
		{
			sInstance = new Builder();
			AssemblyLoader.Loader loader = AssemblyLoader.Loader.Instance;
			// Every matching handler sees each loaded type, so a concrete type implementing both
			// ICuiActionCommand and ICuiDockableContent yields an action entry and a content
			// entry, each from its own instance lookup.
			loader.TypeLoaded += sInstance.HandleActionEntry;
			loader.TypeLoaded += sInstance.HandleDockableEntry;
			loader.TypeLoaded += sInstance.HandleActionCreator;
			loader.TypeLoaded += sInstance.HandleDynamicActionCreator;
			// Read through the property, so this is the registrar from the field initializer;
			// Dispose unsubscribes that same object.
			loader.TypeLoaded += sInstance.Registrar.HandleTypeLoaded;
		}

		public static void AssemblyShutdown() 
        {
			// The null check makes shutdown harmless when startup never ran or shutdown is
			// repeated.
			if ( null != sInstance ) sInstance.Dispose();
			sInstance = null;
		}

		public static Builder Instance { get { return sInstance; } }
		#endregion

		#region Constructor
		private Builder() 
        {  
        }
        #endregion

		#region Disposal
		public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
		/// <summary>
		/// Only the disposing path releases anything; with false the method does nothing.
		/// </summary>
		protected virtual void Dispose( bool disposing ) 
        {  
			if ( disposing ) 
            {
                // Unsubscribing lets neither the loader nor a dynamic creator reach a disposed builder.
                AssemblyLoader.Loader loader = AssemblyLoader.Loader.Instance;
                loader.TypeLoaded -= HandleActionEntry;
                loader.TypeLoaded -= HandleDockableEntry;
                loader.TypeLoaded -= HandleActionCreator;
                loader.TypeLoaded -= HandleDynamicActionCreator;
                // Each creator stored by HandleDynamicActionCreator is unhooked before the list is
                // cleared.
                foreach (IDynamicActionCreator actionCreator in mDynamicActionCreators)
                {
                    actionCreator.ActionItemCreated -= HandleActionItemCreated;
                }
                mDynamicActionCreators.Clear();
                // The field is nulled below, so a second Dispose skips the registrar and finds an
                // empty creator list.
                if (null != mClassDescRegistrar)
                {
                    loader.TypeLoaded -= mClassDescRegistrar.HandleTypeLoaded;
                    mClassDescRegistrar.Dispose();
                }
                mClassDescRegistrar = null;
			}
		}
		#endregion

        private ClassDescRegistrar Registrar { get { return mClassDescRegistrar;} }

		/// <summary>
		/// Dockable is tested first, so an action implementing both interfaces becomes only a
		/// content entry; an action implementing neither is dropped.
		/// </summary>
		private void ProcessAction( ICuiAction action )
        {
            if (action is ICuiDockableContent)
            {
                ProcessCUIEntry(new ManagedServices.Internal.ManagedCUIContentEntry((ICuiDockableContent)action));
            }
            else if (action is ICuiActionCommand)
			{
                ProcessCUIEntry(new ManagedServices.Internal.ManagedCUIActionEntry((ICuiActionCommand)action));
			}
		}

		/// <summary>
		/// Appends the entry to its category's table, creating the table on the category's first
		/// entry.
		/// </summary>
		unsafe private void ProcessCUIEntry( ManagedServices.Internal.ManagedCUIEntry entry )
		{
			ActionTablePointer table;
			// Keys use the default case-sensitive string comparer: entries in categories "File",
			// "Edit", "File" create two tables, with two entries in File; "edit" would get a third
			// table.
			if ( false == mCategoryMap.TryGetValue( entry.Category, out table ) )
			{
				table = new ActionTablePointer( ManagedBootstrapActionTable.Create( entry.Category ) );
				mCategoryMap.Add( entry.Category, table );
			}
			// Dereferences the raw pointer, so it relies on Create returning a usable table.
			table.Get()->AddEntry( entry );
		}

        private void ProcessDockableContent( ICuiDockableContent dockableContent )
        {
            ProcessCUIEntry( new ManagedServices.Internal.ManagedCUIContentEntry( dockableContent ) );
        }


		#region Event Handlers
		/// <summary>
		/// Interfaces report IsAbstract, so the supertype itself is rejected along with abstract
		/// classes.
		/// </summary>
		private bool IsConcreteDerivedType( System.Type superType, System.Type derivedType ) 
        {
			return superType.IsAssignableFrom( derivedType ) 
                && false == derivedType.IsAbstract;
		}
		
		private object GetSingletonInstance( System.Type type ) 
        {
			// A readable public static property named Instance is tried first; the null target
			// fits a static member.
			var singletonAccessor = type.GetProperty( InstancePropertyName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public );
			if ( null != singletonAccessor && singletonAccessor.CanRead ) 
            {
				return singletonAccessor.GetValue( null, null );
			}
			// Fallback: a public method with the access-point name, invoked with no target and no
			// arguments.
			var getMethod = type.GetMethod( CuiActionAccessPoint.SingletonMethodAccessPoint );
			if ( null != getMethod ) 
            {
				return getMethod.Invoke( null, null );
			}
			return null;
		}
		
		private object ConstructInstance( System.Type type ) 
        {
			// Only a public parameterless constructor qualifies; otherwise null is returned and
			// the calling handler drops the type.
			System.Reflection.ConstructorInfo constructor = type.GetConstructor( Type.EmptyTypes );
			if ( null != constructor ) 
            {
				return constructor.Invoke( null );
			}
			return null;
		}

		private object GetSingletonOrConstructInstance( System.Type type ) 
        {
			object instance = GetSingletonInstance( type );
			if ( null == instance )
				instance = ConstructInstance( type );
			return instance;
		}

		private void HandleDockableEntry( object sender, AssemblyLoader.TypeLoadedEventArgs e ) 
        {
            Type actionType = e.LoadedType;
            Type superType = typeof( ICuiDockableContent );
            if ( false == IsConcreteDerivedType( superType, actionType ) )
                return;

            // A type with a singleton accessor is never constructed here, so its existing instance
            // is the one registered.
            object instance = GetSingletonInstance( actionType );
            if ( null == instance ) 
            {
                instance = ConstructInstance( actionType );
            }

            // The as-cast guards against an accessor that returns null or an object of another
            // type.
            ICuiDockableContent dockableContent = instance as ICuiDockableContent;
            if ( null != dockableContent ) 
            {
                ProcessCUIEntry( new ManagedServices.Internal.ManagedCUIContentEntry( dockableContent ) );
            }
        }

        private void HandleActionEntry( object sender, AssemblyLoader.TypeLoadedEventArgs e )
        {
            Type actionType = e.LoadedType;
            Type superType = typeof( ICuiActionCommand );
            if ( false == IsConcreteDerivedType( superType, actionType ) )
                return;

            object instance = GetSingletonInstance( actionType );
            if ( null == instance )
            {
                instance = ConstructInstance( actionType );
            }

            ICuiActionCommand action = instance as ICuiActionCommand;
            if ( null != action )
            {
                ProcessCUIEntry( new ManagedServices.Internal.ManagedCUIActionEntry( action ) );
            }
        }

		private void HandleActionCreator( object sender, AssemblyLoader.TypeLoadedEventArgs e ) 
        {
			Type actionCreatorType = e.LoadedType;
			Type superType = typeof( ICuiActionCreator );
			if ( false == IsConcreteDerivedType( superType, actionCreatorType ) )
				return;

			object instance = GetSingletonInstance( actionCreatorType );
			if ( null == instance ) 
            {
				instance = ConstructInstance( actionCreatorType );
			}
			ICuiActionCreator actionCreator = instance as ICuiActionCreator;
			if ( null != actionCreator ) 
            {
				// The batch is enumerated once, and each action goes through the same dispatch
				// used for dynamic actions.
				foreach ( ICuiAction action in actionCreator.BatchCreateActionItems() ) 
                {
					ProcessAction( action );
				}
			}
        }
		
		private void HandleDynamicActionCreator( object sender, AssemblyLoader.TypeLoadedEventArgs e ) 
        {
			Type actionCreatorType = e.LoadedType;
			Type superType = typeof( IDynamicActionCreator );
            if ( false == IsConcreteDerivedType( superType, actionCreatorType ) )
				return;

			// Only the singleton accessor is tried, so a dynamic creator without one is not hooked
			// up.
			object instance = GetSingletonInstance( e.LoadedType );
			IDynamicActionCreator actionCreator = instance as IDynamicActionCreator;
			if ( null != actionCreator ) 
            {
				// The subscription keeps this builder reachable from the creator until Dispose.
				actionCreator.ActionItemCreated += HandleActionItemCreated;
				// Kept so Dispose can remove the handler from each creator.
				mDynamicActionCreators.Add( actionCreator );
			}
		}
		
		private void HandleActionItemCreated( object sender, ActionItemEventArgs e ) 
        {
			// Actions raised after loading are added to their category tables at once, just like
			// batch actions.
			ProcessAction( e.Action );
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Maps a category name to its native table, filled by ProcessCUIEntry.
        /// </summary>
        private readonly Dictionary<string, ActionTablePointer> mCategoryMap = new Dictionary<string,ActionTablePointer>();
        private readonly List<IDynamicActionCreator> mDynamicActionCreators = new List<IDynamicActionCreator>();
        /// <summary>
        /// Name of the static property that GetSingletonInstance checks before the access-point
        /// method.
        /// </summary>
        private static readonly string InstancePropertyName = "Instance";

        //helpers

        private ClassDescRegistrar mClassDescRegistrar = new ClassDescRegistrar();

        #endregion
    }
}
