/*
 * Declares a managed view of a COM interface so .NET code can drive an object-picker component:
 * several unsigned flag properties are read and written, InvokeDialog is called with a window
 * handle, and ADObjectsColl returns a late-bound object. Nothing here has a managed body. The
 * runtime routes each call to whatever COM object answers for this interface's GUID.
 */
namespace ObjectPickerHelper2Lib {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Casting a COM object to this interface makes the runtime query it for this GUID and throws
    /// InvalidCastException if the object does not support it. With no InterfaceType attribute the
    /// interface is treated as dual, so member declaration order must match the component's vtable
    /// slots. Reordering or inserting members breaks calls.
    /// </summary>
    [ComImport()]
    [GuidAttribute("C07F5FFF-F08C-421C-AB3E-6514B345D91C")]
    public interface IADObjectPicker {
        /// <summary>
        /// The getter and setter share one dispatch id because they form a single property for
        /// IDispatch callers.
        /// </summary>
        [DispId(1)]
        uint ScopeTypeFlags {
            // InternalCall marks an accessor with no managed code; the runtime's COM interop stub
            // provides it.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(1)]
            [param: In()]
            set;
        }
        
        [DispId(2)]
        uint ScopeFlags {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In()]
            set;
        }
        
        [DispId(3)]
        uint UplevelFilterFlags_Both {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(3)]
            [param: In()]
            set;
        }
        
        [DispId(4)]
        uint UplevelFilterFlags_Mixed {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(4)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(4)]
            [param: In()]
            set;
        }
        
        [DispId(5)]
        uint UplevelFilterFlags_Native {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(5)]
            [param: In()]
            set;
        }
        
        [DispId(6)]
        uint DownLevelFilterFlags {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(6)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Dispatch ids are not contiguous here. Keep each one as declared, because late-bound
        /// callers look members up by these exact numbers.
        /// </summary>
        [DispId(8)]
        uint InitInfo_OptionFlags {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [DispId(8)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A failing HRESULT from the component surfaces as an exception rather than a return
        /// value, since the signature returns void.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [DispId(9)]
        void InvokeDialog([In()] int hWnd);
        
        /// <summary>
        /// Read-only and marshaled as IDispatch, so callers receive a plain object whose members
        /// must be reached through dynamic or reflection.
        /// </summary>
        [DispId(10)]
        object ADObjectsColl {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(10)]
            get;
        }
    }
}
