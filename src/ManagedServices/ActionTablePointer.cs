/*
 * Wraps a native action-table pointer so it can be a dictionary value, since pointer types cannot
 * be generic arguments.
 */
namespace ManagedServices
{
    internal struct ActionTablePointer
    {
        unsafe public ActionTablePointer( ManagedBootstrap.ManagedBootstrapActionTable* ptr ) { mPtr = ptr; }
        unsafe public ManagedBootstrap.ManagedBootstrapActionTable* Get() { return mPtr; }
        unsafe ManagedBootstrap.ManagedBootstrapActionTable* mPtr;
    }
}
