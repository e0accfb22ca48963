using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Microsoft.VisualC;

internal partial class Module1
{
    /// <summary>
    /// EncodePointer and DecodePointer guard the exit-callback lists: _initatexit_m and
    /// _initatexit_app_domain store only encoded begin and end pointers, and _atexit_helper decodes
    /// both before any arithmetic and re-encodes them after appending, so the raw field values are
    /// never valid addresses on their own.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* Ptr);

    /// <summary>
    /// Unlike the two kernel imports above, which use the platform default convention, this one is
    /// imported with Cdecl from the C runtime library.
    /// </summary>
    [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// Set to 1 by DomainUnload through Interlocked.Exchange, which lets only the first caller in a
    /// domain run the exit callbacks; ResetUninitialized puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// perAppDomainState and the other Progress.State fields below are set back to NotStarted by
    /// the matching Reset methods; FixedAddressValueType gives each static a single address that
    /// native code can hold onto.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State perAppDomainState;

    /// <summary>
    /// Cleared by ResetIsDefaultDomain.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isDefaultDomain;

    [FixedAddressValueType]
    internal static b.Progress.State nativeState;

    /// <summary>
    /// DomainUnload does nothing while this is 0; ResetInitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    [FixedAddressValueType]
    internal static b.Progress.State vtablesState;

    [FixedAddressValueType]
    internal static b.Progress.State perProcessState;

    /// <summary>
    /// Capacity of the per-domain exit list counted in 4-byte slots; _initatexit_app_domain starts
    /// it at 32 to match its 128-byte block, and _atexit_helper raises it whenever the block grows.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Both list pointers hold encoded values; begin equal to end means the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe void* __onexitend_app_domain;

    /// <summary>
    /// Holds a GCHandle as a raw pointer; null means no lock object exists, and GetLockObjectHandle
    /// converts a non-null value back into a GCHandle.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Number of outstanding AddLockReference calls; when RemoveLockReference brings it to 0 the
    /// handle is released through FreeLockHandle.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockCount;

    /// <summary>
    /// Has no DllImport: MethodImplOptions.Unmanaged with PreserveSig declares it as native code in
    /// this same module, called with its signature unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint _WinMainCRTStartup();

    /// <summary>
    /// From here on, each DllImport binds by method name to an export of "stubs" and records the
    /// last Win32 error; ThisCall imports take the native object pointer as the first parameter, as
    /// a C++ member call does.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FacetDestroy(std.locale.facet* p0);

    /// <summary>
    /// Allocates p0 bytes; callers in this class check the result for null and release it with the
    /// one-argument delete.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// StdCall import taking the exception object and its throw-description structure.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// The one-argument delete frees heap memory; the two-argument overload further down has an
    /// empty body and is used only on placement storage.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Releases buffers owned by the marshalling helper objects; CharBufferDestroy and
    /// WideCharBufferDestroy pass it the pointer held in their first field.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMarshalBuffer(void* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Handles overlapping source and destination; StringAssignMove and ViewerListMove rely on that
    /// when copying within or between buffers.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXVECTOR3* D3DXVec3TransformCoord(D3DXVECTOR3* p0, D3DXVECTOR3* p1, D3DXMATRIX* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Copy-constructs an exception object into p0 from the exception at p1.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

    /// <summary>
    /// Overload that builds the exception at p0 from a pointer to a message pointer.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionDestroy(std.exception* p0);

    /// <summary>
    /// Declared as native code in this module like _WinMainCRTStartup; VC_Params is passed by value
    /// while RC_Params is passed by pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void kernelLauncher(uchar4* p0, uchar4* p1, uchar4* p2, VC_Params p3, RC_Params* p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void exit(int p0);

    /// <summary>
    /// The CUDA imports below return cudaError codes and, except cudaCreateChannelDesc, write their
    /// results through pointer arguments.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsSubResourceGetMappedArray(cudaArray** p0, cudaGraphicsResource* p1, uint p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMemcpy(void* p0, void* p1, uint p2, cudaMemcpyKind p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern cudaError cudaDeviceReset();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsD3D11RegisterResource(cudaGraphicsResource** p0, ID3D11Resource* p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaD3D11SetDirect3DDevice(ID3D11Device* p0, int p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMemcpyToArray(cudaArray* p0, uint p1, uint p2, void* p3, uint p4, cudaMemcpyKind p5);

    /// <summary>
    /// Cdecl import with PreserveSig, so its native signature is used as declared.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void kernelShutDown();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaFreeArray(cudaArray* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsUnregisterResource(cudaGraphicsResource* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMemcpy3D(cudaMemcpy3DParms* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateDXGIFactory(_GUID* p0, void** p1);

    /// <summary>
    /// Returns the channel descriptor structure by value rather than through a pointer argument.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern cudaChannelFormatDesc cudaCreateChannelDesc(int p0, int p1, int p2, int p3, cudaChannelFormatKind p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaD3D11GetDevice(int* p0, IDXGIAdapter* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsUnmapResources(int p0, cudaGraphicsResource** p1, CUstream_st* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsResourceSetMapFlags(cudaGraphicsResource* p0, uint p1);

    /// <summary>
    /// initCudaTex4VCDepth, initCudaTex4RCDepth and initCudaTex4Color are declared as native code
    /// in this module, each taking a CUDA array pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void initCudaTex4VCDepth(cudaArray* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int D3D11CreateDeviceAndSwapChain(IDXGIAdapter* p0, D3D_DRIVER_TYPE p1, HINSTANCE__* p2, uint p3, D3D_FEATURE_LEVEL* p4, uint p5, uint p6, DXGI_SWAP_CHAIN_DESC* p7, IDXGISwapChain** p8, ID3D11Device** p9, D3D_FEATURE_LEVEL* p10, ID3D11DeviceContext** p11);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixOrthoRH(D3DXMATRIX* p0, float p1, float p2, float p3, float p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMalloc3DArray(cudaArray** p0, cudaChannelFormatDesc* p1, cudaExtent p2, uint p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void initCudaTex4RCDepth(cudaArray* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void initCudaTex4Color(cudaArray* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaGraphicsMapResources(int p0, cudaGraphicsResource** p1, CUstream_st* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* __iob_func();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMalloc(void** p0, uint p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);

    /// <summary>
    /// ViewerGetImageBuffer uses this to allocate the image buffer on first request.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NativeAlloc(uint p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaFree(void* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint LocaleIdToIndex(std.locale.id* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.locale.facet* FacetDecref(std.locale.facet* p0);

    /// <summary>
    /// The U1 return marshalling on this and the other bool imports reads a single byte, matching a
    /// one-byte native bool; FileBufInitCodecvt relies on this result to decide whether a
    /// conversion facet is stored.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool CodecvtAlwaysNoconv(std.codecvt_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosGood(std.ios_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IosFlags(std.ios_base* p0);

    /// <summary>
    /// Two IosWidth overloads: this one reads the field width, the next one sets p1 and returns a
    /// long.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0, long p1);

    /// <summary>
    /// StreamBufDestroy, IosDestroy and the other ThisCall imports below take the native object
    /// pointer first, as for all ThisCall imports above.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreamBufDestroy(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosDestroy(std.aq* p0);

    /// <summary>
    /// p2 is marshalled as one byte.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosSetState(std.aq* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ap* IosRdbuf(std.aq* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamSuffix(std.ar* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ar* OstreamFlush(std.ar* p0);

    /// <summary>
    /// CodecvtIn and CodecvtOut share a signature: state pointer, source begin, end and next-out,
    /// then destination begin, end and next-out.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtIn(std.ao* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtOut(std.ao* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreamBufPutChar(std.ap* p0, sbyte p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Eback(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Gptr(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Pptr(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Egptr(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Epptr(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* DecrementGptr(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* Pbase(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* IncrementGptr(std.ap* p0);

    /// <summary>
    /// Same argument shape as IosSetState: an int state value and a one-byte bool.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosClear(std.aq* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.aq* IosConstruct(std.aq* p0);

    /// <summary>
    /// Constructs an output stream at p0 over the buffer p1; p2 is a one-byte bool and p3 an int.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ar* OstreamConstruct(std.ar* p0, std.ap* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtUnshift(std.ao* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ap* StreamBufConstruct(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.locale* StreamBufGetLocale(std.ap* p0, std.locale* p1);

    /// <summary>
    /// Sets the get area's begin, next and end pointers; FileBufResetBack, FileBufSetBack,
    /// StringBufUnderflow and StringBufTidy all reposition the get area through it.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void Setg(std.ap* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreamBufInit(std.ap* p0);

    /// <summary>
    /// EntryPoint maps this seven-argument overload to the export StreamBufInitCells, so the two
    /// StreamBufInit overloads reach different native functions; FileBufInit uses it to point the
    /// stream buffer's get and put cells at fields inside a FILE.
    /// </summary>
    [DllImport("stubs", EntryPoint = "StreamBufInitCells", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreamBufInit(std.ap* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ar* IosTie(std.aq* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamDestroy(std.ar* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CodecvtGetcat(std.locale.facet** p0, std.locale* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosFill(std.aq* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixTranspose(D3DXMATRIX* p0, D3DXMATRIX* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _lock_file(_iobuf* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fsetpos(_iobuf* p0, long* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fgetc(_iobuf* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fflush(_iobuf* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _fseeki64(_iobuf* p0, long p1, int p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fgetpos(_iobuf* p0, long* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ungetc(int p0, _iobuf* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _unlock_file(_iobuf* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MessageBoxW(HWND__* p0, char* p1, char* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* OpenFileShared(sbyte* p0, int p1, int p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.locale._Locimp* LocaleInit();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool UncaughtException();

    /// <summary>
    /// LockitLock and LockitUnlock take a lock id; ReleaseFacets passes id 0 and always pairs the
    /// two through a flag and a finally block.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LockitLock(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LockitUnlock(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.bad_cast* BadCastConstruct(std.bad_cast* p0, sbyte* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fputc(int p0, _iobuf* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int D3DX11CompileFromFileW(char* p0, _D3D_SHADER_MACRO* p1, ID3DInclude* p2, sbyte* p3, sbyte* p4, uint p5, uint p6, ID3DX11ThreadPump* p7, ID3D10Blob** p8, ID3D10Blob** p9, int* p10);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* setlocale(int p0, sbyte* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint wcstombs(sbyte* p0, char* p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OrphanAll(std._Container_base0* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double atof(sbyte* p0);

    /// <summary>
    /// WideCharToMultiByte and MultiByteToWideChar take int lengths, which is why WideCharCount and
    /// ConvertToWideChar reject counts above int.MaxValue before calling.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char** CommandLineToArgvW(char* p0, int* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetCommandLineW();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* IosToPointer(std.ios_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosFail(std.ios_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreamBufInAvail(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreamBufPubSync(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IstreamDestroy(std.an* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.an* IstreamRead(std.an* p0, int* p1);

    /// <summary>
    /// IstreamRead has three overloads, for int, uint and float targets, each returning the stream
    /// pointer.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.an* IstreamRead(std.an* p0, uint* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.an* IstreamRead(std.an* p0, float* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreamBufGetChar(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreamBufNextPut(std.ap* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void Gbump(std.ap* p0, int p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void Pbump(std.ap* p0, int p1);

    /// <summary>
    /// Setp has two overloads: this one sets put begin and end; the three-pointer form below also
    /// sets the next position.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void Setp(std.ap* p0, sbyte* p1, sbyte* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void Setp(std.ap* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    /// <summary>
    /// Constructs an input stream at p0 over buffer p1 with a one-byte bool and an int flag.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.an* IstreamConstruct(std.an* p0, std.ap* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    /// <summary>
    /// Takes and returns one-byte bools.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IstreamPrefix(std.an* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosWiden(std.aq* p0, sbyte p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DestroyWindow(HWND__* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DragFinish(HDROP__* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TranslateAcceleratorW(HWND__* p0, HACCEL__* p1, tagMSG* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void PostQuitMessage(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint DragQueryFileW(HDROP__* p0, uint p1, char* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* _getcwd(sbyte* p0, int p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetForegroundWindow(HWND__* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HICON__* LoadCursorW(HINSTANCE__* p0, char* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DragAcceptFiles(HWND__* p0, int p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetClientRect(HWND__* p0, tagRECT* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* SetFocus(HWND__* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TranslateMessage(tagMSG* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HACCEL__* LoadAcceleratorsW(HINSTANCE__* p0, char* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ShowCursor(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _chdir(sbyte* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HMENU__* GetMenu(HWND__* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ushort RegisterClassExW(tagWNDCLASSEXW* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* p0, char* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CheckMenuRadioItem(HMENU__* p0, uint p1, uint p2, uint p3, uint p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetOpenFileNameW(tagOFNW* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ShowWindow(HWND__* p0, int p1);

    /// <summary>
    /// Takes twelve arguments in the order of the Win32 call; p11 is the creation parameter
    /// pointer.
    /// </summary>
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* CreateWindowExW(uint p0, char* p1, char* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetSystemMetrics(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetStockObject(int p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetMenuItemInfoW(HMENU__* p0, uint p1, int p2, tagMENUITEMINFOW* p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DefWindowProcW(HWND__* p0, uint p1, uint p2, int p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DispatchMessageW(tagMSG* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SwapAll(std._Container_base0* p0, std._Container_base0* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosBad(std.ios_base* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long StreamBufPutN(std.ap* p0, sbyte* p1, long p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _splitpath_s(sbyte* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, sbyte* p5, uint p6, sbyte* p7, uint p8);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* _fullpath(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memchr(void* p0, int p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _makepath_s(sbyte* p0, uint p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte* p5);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMallocArray(cudaArray** p0, cudaChannelFormatDesc* p1, uint p2, uint p3, uint p4);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixMultiply(D3DXMATRIX* p0, D3DXMATRIX* p1, D3DXMATRIX* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixPerspectiveOffCenterRH(D3DXMATRIX* p0, float p1, float p2, float p3, float p4, float p5, float p6);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixLookAtRH(D3DXMATRIX* p0, D3DXVECTOR3* p1, D3DXVECTOR3* p2, D3DXVECTOR3* p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixInverse(D3DXMATRIX* p0, float* p1, D3DXMATRIX* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe cudaError cudaMemcpyArrayToArray(cudaArray* p0, uint p1, uint p2, cudaArray* p3, uint p4, uint p5, uint p6, cudaMemcpyKind p7);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXQUATERNION* D3DXQuaternionMultiply(D3DXQUATERNION* p0, D3DXQUATERNION* p1, D3DXQUATERNION* p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXQUATERNION* D3DXQuaternionRotationAxis(D3DXQUATERNION* p0, D3DXVECTOR3* p1, float p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe D3DXMATRIX* D3DXMatrixRotationQuaternion(D3DXMATRIX* p0, D3DXQUATERNION* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    /// <summary>
    /// Declared as native code in this module, like _getFiberPtrId above.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Has an empty body; GraphicsShutdown still calls it on the camera before freeing that memory
    /// with delete.
    /// </summary>
    internal static unsafe void CameraDestroy(CameraClass* t) {
    }

    /// <summary>
    /// Stopwatch layout used by these methods: start counter at +8, stop counter at +16, last
    /// elapsed time at +24 (float), running total at +28 (float), running flag at +32,
    /// completed-session count at +36, counter frequency at +40 (double).
    /// </summary>
    internal static unsafe void StopWatchStart(StopWatchWin* t) {
        // The current counter value becomes the start stamp; StopWatchStop measures from it and
        // StopWatchReset replaces it when the watch is running.
        QueryPerformanceCounter((_LARGE_INTEGER*)((nint)t + 8));
        *(sbyte*)((nint)t + 32) = 1;
    }

    /// <summary>
    /// Each stop closes one session: the elapsed time is stored as the last time, added to the
    /// total and counted, and the running flag is cleared. For example, start 1000, stop 4000 and
    /// frequency 1000 give 3.0; a total of 2.0 becomes 5.0 and a count of 1 becomes 2.
    /// </summary>
    internal static unsafe void StopWatchStop(StopWatchWin* t) {
        float num;
        // ptr is only a pointer to the stop-counter slot at +16; the cast to StopWatchWin* does
        // not refer to a separate object.
        StopWatchWin* ptr = (StopWatchWin*)((nint)t + 16);
        QueryPerformanceCounter((_LARGE_INTEGER*)ptr);
        // Both counter values are widened to double before subtracting, and only the quotient is
        // narrowed to float.
        num = (float)(((double)*(long*)ptr - (double)*(long*)((nint)t + 8)) / *(double*)((nint)t + 40));
        *(float*)((nint)t + 24) = num;
        *(float*)((nint)t + 28) = (float)((double)*(float*)((nint)t + 28) + (double)num);
        *(int*)((nint)t + 36) = *(int*)((nint)t + 36) + 1;
        *(sbyte*)((nint)t + 32) = 0;
    }

    /// <summary>
    /// Clears the last time, the total and the session count. The start stamp is refreshed only
    /// while the running flag is set, so a running watch measures its current session from the
    /// reset and a stopped watch keeps its old stamp.
    /// </summary>
    internal static unsafe void StopWatchReset(StopWatchWin* t) {
        *(float*)((nint)t + 24) = 0f;
        *(float*)((nint)t + 28) = 0f;
        *(int*)((nint)t + 36) = 0;
        if (*(byte*)((nint)t + 32) != 0)
        {
            QueryPerformanceCounter((_LARGE_INTEGER*)((nint)t + 8));
        }
    }

    /// <summary>
    /// Average of all completed sessions, total divided by count. For example, a total of 5.0 over
    /// 2 sessions gives 2.5; with no completed sessions it returns 0 instead of dividing by zero.
    /// </summary>
    internal static unsafe float StopWatchGetAverageTime(StopWatchWin* t) {
        float result;
        int num = *(int*)((nint)t + 36);
        if (num > 0)
        {
            result = (float)((double)*(float*)((nint)t + 28) / (double)(float)num);
        }
        else
        {
            result = (float)0.0;
        }
        return result;
    }

    /// <summary>
    /// Allocates 56 bytes, constructs a stopwatch in place and writes its address as a 4-byte int
    /// into the caller's slot. The result is true only when an object was built; a null allocation
    /// leaves 0 in the slot and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool sdkCreateTimer(StopWatchInterface** timer_interface) {
        StopWatchWin* ptr = (StopWatchWin*)@new(56u);
        bool flag = false;
        StopWatchWin* ptr2;
        try
        {
            // A null allocation skips construction but still sets the flag, so the finally block
            // frees nothing.
            if (ptr != null)
            {
                // The pointer written to the caller is the one returned by StopWatchConstruct.
                ptr2 = (StopWatchWin*)StopWatchConstruct(ptr);
                flag = true;
            }
            else
            {
                ptr2 = null;
                flag = true;
            }
        }
        finally
        {
            // Memory is released only when the StopWatchConstruct call throws. On both normal paths the flag is
            // already true.
            if (!flag)
            {
                delete((void*)ptr);
            }
        }
        *(int*)timer_interface = (int)ptr2;
        bool result = (byte)((ptr2 != null) ? 1u : 0u) != 0;
        return result;
    }

    /// <summary>
    /// Zeroes two groups of 4-byte slots, +136 to +156 and +172 to +188; other fields keep whatever
    /// the memory held. D3DGetDevice and D3DGetDeviceContext read +140 and +144, so both return
    /// null until those slots are filled.
    /// </summary>
    internal static unsafe D3DClass* D3DConstruct(D3DClass* t) {
        *(int*)((nint)t + 136) = 0;
        *(int*)((nint)t + 140) = 0;
        *(int*)((nint)t + 144) = 0;
        *(int*)((nint)t + 148) = 0;
        *(int*)((nint)t + 152) = 0;
        *(int*)((nint)t + 156) = 0;
        *(int*)((nint)t + 172) = 0;
        *(int*)((nint)t + 176) = 0;
        *(int*)((nint)t + 180) = 0;
        *(int*)((nint)t + 184) = 0;
        *(int*)((nint)t + 188) = 0;
        return t;
    }

    internal static unsafe void D3DDestroy(D3DClass* t) {
    }

    /// <summary>
    /// Native kernels are shut down before the device is reset, and the result is true whatever
    /// either call does.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool D3DRestart(D3DClass* t) {
        ShutDownKernels();
        ResetDevice();
        return true;
    }

    /// <summary>
    /// Returns the 4-byte value at +140 as the device pointer.
    /// </summary>
    internal static unsafe ID3D11Device* D3DGetDevice(D3DClass* t) {
        return (ID3D11Device*)(*(int*)((nint)t + 140));
    }

    /// <summary>
    /// Returns the 4-byte value at +144 as the immediate context pointer.
    /// </summary>
    internal static unsafe ID3D11DeviceContext* D3DGetDeviceContext(D3DClass* t) {
        return (ID3D11DeviceContext*)(*(int*)((nint)t + 144));
    }

    /// <summary>
    /// Forwards unchanged to MessageBoxW, so text and caption must be wide strings.
    /// </summary>
    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType) {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    internal static unsafe void BoolStructDestroy(std._Bool_struct* t) {
    }

    /// <summary>
    /// Pushes the facet onto the node chain that ReleaseFacets frees when the app domain exits.
    /// </summary>
    internal static unsafe void FacetRegister(std.locale.facet* t) {
        FacetRegisterNode(t);
    }

    /// <summary>
    /// Zeroes the first four 4-byte slots and nothing else.
    /// </summary>
    internal static unsafe DepthShaderClass* DepthShaderConstruct(DepthShaderClass* t) {
        *(int*)t = 0;
        *(int*)((nint)t + 4) = 0;
        *(int*)((nint)t + 8) = 0;
        *(int*)((nint)t + 12) = 0;
        return t;
    }

    internal static unsafe void DepthShaderDestroy(DepthShaderClass* t) {
    }

    /// <summary>
    /// Teardown work is done by DepthShaderShutdownShader; DepthShaderDestroy itself has an empty
    /// body.
    /// </summary>
    internal static unsafe void DepthShaderShutdown(DepthShaderClass* t) {
        DepthShaderShutdownShader(t);
    }

    /// <summary>
    /// Shader parameters (the three matrices, passed by value) are set first; if that fails nothing
    /// is drawn and false is returned, otherwise the shader draws indexCount indices and the method
    /// returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DepthShaderRender(DepthShaderClass* t, ID3D11DeviceContext* deviceContext, int indexCount, D3DXMATRIX worldMatrix, D3DXMATRIX viewMatrix, D3DXMATRIX projectionMatrix) {
        if (!DepthShaderSetParameters(t, deviceContext, worldMatrix, viewMatrix, projectionMatrix))
        {
            return false;
        }
        DepthShaderRenderShader(t, deviceContext, indexCount);
        return true;
    }

    /// <summary>
    /// String layout used here and in the other string helpers: +0 holds either the characters
    /// inline (up to 15 plus a terminator) or a pointer to heap storage, +16 is the length and +20
    /// the capacity. A capacity of 16 or more means +0 is a heap pointer, which is freed; the
    /// string is then left empty and inline with capacity 15.
    /// </summary>
    internal static unsafe void StringTidy(std.am* t) {
        if (16u <= *(uint*)((nint)t + 20))
        {
            delete((void*)(*(int*)t));
        }
        *(int*)((nint)t + 20) = 15;
        *(int*)((nint)t + 16) = 0;
        *(sbyte*)t = 0;
    }

    /// <summary>
    /// +84 holds the FILE pointer; 0 means no file is open, and both lock and unlock then do
    /// nothing.
    /// </summary>
    internal static unsafe void FileBufLock(std.ch* t) {
        uint num = *(uint*)((nint)t + 84);
        if (num != 0)
        {
            _lock_file((_iobuf*)num);
        }
    }

    internal static unsafe void FileBufUnlock(std.ch* t) {
        uint num = *(uint*)((nint)t + 84);
        if (num != 0)
        {
            _unlock_file((_iobuf*)num);
        }
    }

    /// <summary>
    /// Tries three ways to put _Meta back, where -1 stands for end of file. First it steps back
    /// inside the get area if _Meta is -1 or matches the previous byte; then, for an open file and
    /// a real character, it uses ungetc when +68 holds no conversion facet; finally it stores the
    /// byte in the one-byte putback slot at +72. It returns -1 when all three fail.
    /// </summary>
    internal static unsafe int FileBufPutBackFail(std.ch* t, int _Meta) {
        if (Gptr((std.ap*)t) != null)
        {
            sbyte* ptr = Eback((std.ap*)t);
            if ((nuint)(nint)ptr < (nuint)(nint)Gptr((std.ap*)t))
            {
                // The previous character is compared as an unsigned byte so that values 128 to 255
                // match the non-negative int form of _Meta. For example, a get area "abc" with the
                // next pointer after 'b' and _Meta equal to 'b' moves the pointer back and returns
                // 'b'.
                if (-1 == _Meta || (byte)(*(sbyte*)((nint)Gptr((std.ap*)t) - 1)) == _Meta)
                {
                    DecrementGptr((std.ap*)t);
                    // Putting back end of file only moves the pointer and reports success as 0.
                    int result = ((-1 == _Meta) ? 0 : _Meta);
                    return result;
                }
            }
        }
        uint num = *(uint*)((nint)t + 84);
        if (num != 0 && -1 != _Meta)
        {
            // ungetc is tried only when +68 is 0; if it fails, or a facet is present, the code
            // falls through to the putback slot.
            if (*(int*)((nint)t + 68) == 0 && -1 != ungetc((byte)_Meta, (_iobuf*)num))
            {
                return _Meta;
            }
            std.ch* putBack = (std.ch*)((nint)t + 72);
            // If the get area already is the putback slot, the slot is occupied and the method
            // returns -1 instead of overwriting it.
            if ((nint)Gptr((std.ap*)t) != (nint)putBack)
            {
                *(sbyte*)putBack = (sbyte)_Meta;
                FileBufSetBack(t);
                return _Meta;
            }
        }
        return -1;
    }

    /// <summary>
    /// setvbuf gets mode 0 when a buffer or a nonzero count is given, and mode 4 when the buffer is
    /// null and the count is 0. On success the buffer is reinitialised over the same FILE with
    /// _Openfl and this object is returned; with no open file or a setvbuf failure the result is
    /// null.
    /// </summary>
    internal static unsafe std.ap* FileBufSetBuffer(std.ch* t, sbyte* _Buffer, long _Count) {
        uint num = *(uint*)((nint)t + 84);
        if (num != 0 && setvbuf((_iobuf*)num, _Buffer, (null != _Buffer || 0L != _Count) ? 0 : 4, (uint)_Count) == 0)
        {
            FileBufInit(t, (_iobuf*)(*(int*)((nint)t + 84)), std.ch._Initfl._Openfl);
            return (std.ap*)t;
        }
        return null;
    }

    /// <summary>
    /// A facet that never converts is recorded as 0 at +68, which FileBufPutBackFail treats as no
    /// conversion. Otherwise the facet pointer is stored and the stream buffer pointers are
    /// reinitialised.
    /// </summary>
    internal static unsafe void FileBufInitCodecvt(std.ch* t, std.locale* _Loc) {
        std.ao* ptr = UseCodecvt(_Loc);
        if (CodecvtAlwaysNoconv((std.codecvt_base*)ptr))
        {
            *(int*)((nint)t + 68) = 0;
            return;
        }
        *(int*)((nint)t + 68) = (int)ptr;
        StreamBufInit((std.ap*)t);
    }

    /// <summary>
    /// Leaves an empty inline string: capacity 15, length 0 and a terminator in the first byte.
    /// </summary>
    internal static unsafe std.am* StringConstruct(std.am* t) {
        *(int*)((nint)t + 20) = 15;
        *(int*)((nint)t + 16) = 0;
        *(sbyte*)t = 0;
        return t;
    }

    /// <summary>
    /// Returns null when no file is open, when the flush step (FileBufEndWrite) fails, or when fclose fails. The
    /// buffer state is reset in every case, so the object ends up closed even on failure.
    /// </summary>
    internal static unsafe std.ch* FileBufClose(std.ch* t) {
        std.ch* result = t;
        // A closed buffer has 0 at +84, so the result is null and only the reset below runs.
        if (*(int*)((nint)t + 84) == 0)
        {
            result = null;
        }
        else
        {
            // fclose is attempted even when FileBufEndWrite fails, and either failure makes the
            // result null.
            if (!FileBufEndWrite(t))
            {
                result = null;
            }
            if (fclose((_iobuf*)(*(int*)((nint)t + 84))) != 0)
            {
                result = null;
            }
        }
        *(sbyte*)((nint)t + 80) = 0;
        *(sbyte*)((nint)t + 73) = 0;
        // After the pointers are reset, the FILE slot, the conversion state at +76 and the facet
        // slot at +68 are cleared, matching the fields FileBufInit sets.
        StreamBufInit((std.ap*)t);
        *(int*)((nint)t + 84) = 0;
        *(int*)((nint)t + 76) = fileBufInitialState;
        *(int*)((nint)t + 68) = 0;
        return result;
    }

    /// <summary>
    /// The byte at +80 is 1 only for _Openfl and is cleared again by FileBufClose; +73, the end of
    /// the putback slot, is zeroed.
    /// </summary>
    internal static unsafe void FileBufInit(std.ch* t, _iobuf* _File, std.ch._Initfl _Which) {
        *(sbyte*)((nint)t + 80) = ((_Which == std.ch._Initfl._Openfl) ? ((sbyte)1) : ((sbyte)0));
        *(sbyte*)((nint)t + 73) = 0;
        StreamBufInit((std.ap*)t);
        // With a FILE, both the get and the put cells are bound to the same fields inside it (+8,
        // +0 and the int count at +4), so moving the stream buffer's pointers moves the FILE's own
        // buffer pointers. A null FILE leaves the buffer with only the default pointers from the
        // first StreamBufInit.
        if (_File != null)
        {
            sbyte** ptr = (sbyte**)((nint)_File + 8);
            _iobuf* ptr2 = (_iobuf*)((nint)_File + 4);
            StreamBufInit((std.ap*)t, ptr, (sbyte**)_File, (int*)ptr2, ptr, (sbyte**)_File, (int*)ptr2);
        }
        *(int*)((nint)t + 84) = (int)_File;
        *(int*)((nint)t + 76) = fileBufInitialState;
        *(int*)((nint)t + 68) = 0;
    }

    /// <summary>
    /// Undoes FileBufSetBack: when the get area is the putback slot at +72, it is replaced by the
    /// saved area, begin from +60 and both next and end from +64, so reading resumes at the end of
    /// the saved data.
    /// </summary>
    internal static unsafe void FileBufResetBack(std.ch* t) {
        if ((nint)Eback((std.ap*)t) == (nint)t + 72)
        {
            int end = *(int*)((nint)t + 64);
            Setg((std.ap*)t, (sbyte*)(*(int*)((nint)t + 60)), (sbyte*)end, (sbyte*)end);
        }
    }

    /// <summary>
    /// Points the get area at the one-byte putback slot: begin and next at +72, end at +73.
    /// </summary>
    internal static unsafe void FileBufSetBack(std.ch* t) {
        std.ch* ptr = (std.ch*)((nint)t + 72);
        // The current get area is saved in +60 and +64 only if it is not already the slot, so a
        // second call cannot overwrite the saved area with the slot's own addresses.
        if ((nint)Eback((std.ap*)t) != (nint)ptr)
        {
            *(int*)((nint)t + 60) = (int)Eback((std.ap*)t);
            *(int*)((nint)t + 64) = (int)Egptr((std.ap*)t);
        }
        Setg((std.ap*)t, (sbyte*)ptr, (sbyte*)ptr, (sbyte*)((nint)t + 73));
    }

    /// <summary>
    /// Starts as an empty inline string, measures _Ptr up to its terminator and passes that length
    /// to sh. For "abc" the loop stops after three steps and num is 3; an empty string skips the
    /// loop and gives 0.
    /// </summary>
    internal static unsafe std.am* StringConstruct(std.am* t, sbyte* _Ptr) {
        *(int*)((nint)t + 20) = 15;
        *(int*)((nint)t + 16) = 0;
        *(sbyte*)t = 0;
        sbyte* ptr = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr = (sbyte*)((nint)ptr + 1);
            }
            while (*(sbyte*)ptr != 0);
        }
        int num = (int)((nint)ptr - (nint)_Ptr);
        sh((std.am*)t, _Ptr, (uint)num);
        return t;
    }

    /// <summary>
    /// True when _Ptr addresses one of the string's current characters, meaning data start is at or
    /// below _Ptr and data start plus length is above it. For example, with data at 100 and length
    /// 5, address 104 is inside and 105 is not. Null is always false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringInside(std.am* t, sbyte* _Ptr) {
        if (_Ptr != null)
        {
            uint num = *(uint*)((nint)t + 20);
            // The data start is the heap pointer at +0 when capacity is 16 or more, otherwise the
            // object itself.
            sbyte* ptr = ((16u <= num) ? ((sbyte*)(*(int*)t)) : ((sbyte*)t));
            if ((nuint)(nint)_Ptr >= (nuint)(nint)ptr)
            {
                sbyte* ptr2 = ((16u <= num) ? ((sbyte*)(*(int*)t)) : ((sbyte*)t));
                if ((nuint)(*(int*)((nint)t + 16) + (nint)ptr2) > (nuint)(nint)_Ptr)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Zeroes the four owned pointers that GraphicsShutdown checks: D3D object at +0, camera at +4,
    /// model at +8 and depth shader at +12.
    /// </summary>
    internal static unsafe GraphicsClass* GraphicsConstruct(GraphicsClass* t) {
        *(int*)t = 0;
        *(int*)((nint)t + 4) = 0;
        *(int*)((nint)t + 8) = 0;
        *(int*)((nint)t + 12) = 0;
        return t;
    }

    internal static unsafe void GraphicsDestroy(GraphicsClass* t) {
    }

    /// <summary>
    /// Releases the owned objects in reverse slot order: depth shader, model, camera, then D3D.
    /// Each goes through its shutdown, its destructor and delete, then its slot is zeroed, so a
    /// second call finds every slot zero and does nothing.
    /// </summary>
    internal static unsafe void GraphicsShutdown(GraphicsClass* t) {
        uint num = (uint)(*(int*)((nint)t + 12));
        if (num != 0)
        {
            DepthShaderShutdown((DepthShaderClass*)num);
            // The slot is read again after the shutdown call rather than reusing num.
            DepthShaderClass* value = (DepthShaderClass*)(*(int*)((nint)t + 12));
            if (value != null)
            {
                DepthShaderDestroy(value);
                delete((void*)value);
            }
            *(int*)((nint)t + 12) = 0;
        }
        uint num2 = (uint)(*(int*)((nint)t + 8));
        if (num2 != 0)
        {
            ModelShutdown((ModelClass*)num2);
            ModelClass* value2 = (ModelClass*)(*(int*)((nint)t + 8));
            if (value2 != null)
            {
                ModelDestroy(value2);
                delete((void*)value2);
            }
            *(int*)((nint)t + 8) = 0;
        }
        uint num3 = (uint)(*(int*)((nint)t + 4));
        if (num3 != 0)
        {
            // The camera has no separate shutdown step; its destructor runs right before delete.
            CameraDestroy((CameraClass*)num3);
            delete((void*)num3);
            *(int*)((nint)t + 4) = 0;
        }
        uint num4 = (uint)(*(int*)t);
        if (num4 != 0)
        {
            D3DShutdown((D3DClass*)num4);
            D3DClass* value3 = (D3DClass*)(*(int*)t);
            if (value3 != null)
            {
                D3DDestroy(value3);
                delete((void*)value3);
            }
            *(int*)t = 0;
        }
    }

    /// <summary>
    /// Passes the D3D object from +0 and the viewer, cast to ViewerClass*, with the mode unchanged;
    /// the native boolean is normalised to true or false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GraphicsRender(GraphicsClass* t, VisualViewerClass* viewer, uint mode) {
        int result;
        if (D3DRender((D3DClass*)(*(int*)t), (ViewerClass*)viewer, mode))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Placement form of delete with an empty body: the finally blocks below call it when
    /// constructing into storage they do not own, so nothing is freed there.
    /// </summary>
    internal static unsafe void delete(void* t, void* place) {
    }

    /// <summary>
    /// Returns the number of wide characters needed for _count bytes plus one for a terminator. For
    /// example, 5 single-byte characters convert to 5 wide characters, so 6 is returned; a count of
    /// 0 returns 1.
    /// </summary>
    internal static unsafe uint WideCharCount(sbyte* _str, uint _count) {
        // The converter takes int lengths, so counts above int.MaxValue are rejected before the
        // uint is cast.
        if (_count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // A null destination with size 0 makes the call report only the required length.
        uint num = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // A result of 0 is a failure only when there was input to convert.
        if (num == 0 && _count != 0)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        return num + 1;
    }

    /// <summary>
    /// Converts into _dest, which holds _size wide characters, and terminates the result. The
    /// converted length must be below _size to leave room for the terminator; 0 is accepted only
    /// when _size is 1, where only the terminator fits.
    /// </summary>
    internal static unsafe void ConvertToWideChar(char* _dest, uint _size, sbyte* _src, uint _count) {
        if (_size > 2147483647u || _count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint num = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
        if (num >= _size || (num == 0 && _size != 1))
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // num * 2 / 2 equals num, so the terminator goes right after the converted characters,
        // inside the buffer because num is below _size.
        _dest[num * 2 / 2] = '\0';
    }

    internal static unsafe std.am* StringMoveAssign(std.am* t, std.am* _Right) {
        return StringAssignMove(t, _Right);
    }

    /// <summary>
    /// The buffer pointer is the first field; WideCharBufferDestroy below releases its buffer the
    /// same way.
    /// </summary>
    internal static unsafe void CharBufferDestroy(msclr.interop.details.cr* t) {
        FreeMarshalBuffer((void*)(*(int*)t));
    }

    internal static unsafe void WideCharBufferDestroy(msclr.interop.details.cs* t) {
        FreeMarshalBuffer((void*)(*(int*)t));
    }

    internal static unsafe void VectorDestroy(std.ct* t) {
        VectorTidy(t);
    }

    /// <summary>
    /// Pointer vector layout: +0 first element, +4 one past the last, +8 end of capacity. When _Val
    /// points into the vector's own storage, its index is taken before tg runs and the element is
    /// read back from the storage afterwards, so the copied value is correct even if the storage
    /// moves. For example, first at 1000 and _Val at 1008 give index 2.
    /// </summary>
    internal static unsafe void ViewerListPushBack(std.cb* t, ViewerClass** _Val) {
        uint last = (uint)(*(int*)((nint)t + 4));
        if ((nuint)(nint)_Val < last && (uint)(*(int*)t) <= (nuint)(nint)_Val)
        {
            // The byte offset is shifted right by 2 because each element is a 4-byte pointer.
            nint index = ((nint)_Val - *(int*)t) >> 2;
            if ((int)last == *(int*)((nint)t + 8))
            {
                tg(t, 1u);
            }
            ViewerClass** source = (ViewerClass**)(index * 4 + *(int*)t);
            ViewerClass** target = (ViewerClass**)(*(int*)((nint)t + 4));
            bool flag = false;
            try
            {
                if (target != null)
                {
                    *(int*)target = *(int*)source;
                }
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    // On failure the placement delete is used, which frees nothing.
                    delete((void*)target, (void*)target);
                }
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 4;
        }
        else
        {
            if ((int)last == *(int*)((nint)t + 8))
            {
                tg(t, 1u);
            }
            void* ptr4 = (void*)(*(int*)((nint)t + 4));
            bool flag2 = false;
            try
            {
                if (ptr4 != null)
                {
                    *(int*)ptr4 = *(int*)_Val;
                }
                flag2 = true;
            }
            finally
            {
                if (!flag2)
                {
                    delete(ptr4, ptr4);
                }
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 4;
        }
    }

    /// <summary>
    /// Iterators compare by the pointer held in their first field.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.cw* t, std.cw* _Right) {
        return (byte)((*(int*)t != *(int*)_Right) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Self-assignment changes nothing. Otherwise t's heap buffer is freed and t becomes empty; an
    /// inline source is copied including its terminator, while a heap source hands its pointer over
    /// and its own pointer is zeroed. Length and capacity follow, and the source is left as an
    /// empty inline string. For example, an inline "hi" copies 3 bytes.
    /// </summary>
    internal static unsafe std.am* StringAssignMove(std.am* t, std.am* _Right) {
        if ((nint)t != (nint)_Right)
        {
            if (16u <= *(uint*)((nint)t + 20))
            {
                delete((void*)(*(int*)t));
            }
            *(int*)((nint)t + 20) = 15;
            *(int*)((nint)t + 16) = 0;
            *(sbyte*)t = 0;
            if (*(uint*)((nint)_Right + 20) < 16u)
            {
                // Copies length plus one so the terminator comes along.
                memmove(t, _Right, (uint)(*(int*)((nint)_Right + 16) + 1));
            }
            else
            {
                *(int*)t = *(int*)_Right;
                *(int*)_Right = 0;
            }
            *(int*)((nint)t + 16) = *(int*)((nint)_Right + 16);
            *(int*)((nint)t + 20) = *(int*)((nint)_Right + 20);
            *(int*)((nint)_Right + 20) = 15;
            *(int*)((nint)_Right + 16) = 0;
            *(sbyte*)_Right = 0;
        }
        return t;
    }

    /// <summary>
    /// Element vector layout matches the pointer vector, with 56-byte elements. Each element from
    /// first to last is passed to tp, the block is freed, and all three pointers are zeroed; a
    /// vector with no storage only has its pointers zeroed.
    /// </summary>
    internal static unsafe void VectorTidy(std.ct* t) {
        if (*(int*)t != 0)
        {
            OrphanAll((std._Container_base0*)t);
            std.cv* ptr = (std.cv*)(*(int*)((nint)t + 4));
            std.cv* ptr2 = (std.cv*)(*(int*)t);
            if ((nint)ptr2 != (nint)ptr)
            {
                do
                {
                    tp((std.cz*)ptr2);
                    ptr2 = (std.cv*)((nint)ptr2 + 56);
                }
                while ((nint)ptr2 != (nint)ptr);
            }
            delete((void*)(*(int*)t));
        }
        *(int*)t = 0;
        *(int*)((nint)t + 4) = 0;
        *(int*)((nint)t + 8) = 0;
    }

    /// <summary>
    /// Passes offset 0 and count uint.MaxValue to sh, taking the right string from its start.
    /// </summary>
    internal static unsafe std.am* StringCopyAssign(std.am* t, std.am* _Right) {
        return sh(t, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Walks [_First, _Last) in 56-byte steps, passing each element to tp; the storage itself is
    /// not freed.
    /// </summary>
    internal static unsafe void VectorDestroyRange(std.ct* t, std.cv* _First, std.cv* _Last) {
        std.cv* ptr = _First;
        if ((nint)_First != (nint)_Last)
        {
            do
            {
                tp((std.cz*)ptr);
                ptr = (std.cv*)((nint)ptr + 56);
            }
            while ((nint)ptr != (nint)_Last);
        }
    }

    /// <summary>
    /// The element count is ignored; the block is freed with delete, as is the viewer block below.
    /// </summary>
    internal static unsafe void PairAllocatorDeallocate(std.cx* t, std.cv* _Ptr, uint count) {
        delete(_Ptr);
    }

    internal static unsafe void ViewerAllocatorDeallocate(std.cy* t, ViewerClass** _Ptr, uint count) {
        delete(_Ptr);
    }

    /// <summary>
    /// Moves (_Last - _First) / 4 pointers with memmove, so overlapping ranges are handled, and
    /// returns the address just past the last moved element. For example, 3 elements move 12 bytes
    /// and the result is _Ptr + 12.
    /// </summary>
    internal static unsafe ViewerClass** ViewerListMove(std.cb* t, ViewerClass** _First, ViewerClass** _Last, ViewerClass** _Ptr) {
        uint num = (uint)(int)(((nint)_Last - (nint)_First) / 4 * 4);
        return (ViewerClass**)((nint)memmove(_Ptr, _First, num) + num);
    }

    internal static unsafe void PairAllocatorDestroy(std.cx* t, std.cv* _Pdest) {
        tp((std.cz*)_Pdest);
    }

    internal static unsafe void PairDestroy(std.cv* t) {
        tp((std.cz*)t);
    }

    /// <summary>
    /// Returns t unchanged; no input fields are cleared here.
    /// </summary>
    internal static unsafe InputClass* InputConstruct(InputClass* t) {
        return t;
    }

    internal static unsafe void InputDestroy(InputClass* t) {
    }

    /// <summary>
    /// Input layout: +0 and +4 mouse deltas, one state byte per key code from +8, a moved flag at
    /// +264, the press position at +268 and +272, the current position at +276 and +280, a wheel
    /// flag at +284 and the wheel direction at +288. Key codes 0 to 255 fall on the bytes +8 to
    /// +263.
    /// </summary>
    internal static unsafe void InputKeyDown(InputClass* t, uint key) {
        *(sbyte*)((nint)t + (nint)(int)key + 8) = 1;
    }

    internal static unsafe void InputKeyUp(InputClass* t, uint key) {
        *(sbyte*)((nint)t + (nint)(int)key + 8) = 0;
    }

    /// <summary>
    /// Stores the press position that InputMouseMove subtracts from.
    /// </summary>
    internal static unsafe void InputMouseDown(InputClass* t, uint _mouseX, uint _mouseY) {
        *(int*)((nint)t + 268) = (int)_mouseX;
        *(int*)((nint)t + 272) = (int)_mouseY;
    }

    /// <summary>
    /// Sets the moved flag, stores the position and computes the delta from the press position. The
    /// subtraction is done in uint and stored as int, so a move to the left comes out negative:
    /// pressed at 100 and moved to 90, the result wraps to 4294967286, which reads as -10.
    /// </summary>
    internal static unsafe void InputMouseMove(InputClass* t, uint _mouseX, uint _mouseY) {
        *(sbyte*)((nint)t + 264) = 1;
        *(int*)((nint)t + 276) = (int)_mouseX;
        *(int*)((nint)t + 280) = (int)_mouseY;
        *(int*)t = (int)(_mouseX - *(uint*)((nint)t + 268));
        *(int*)((nint)t + 4) = (int)(_mouseY - *(uint*)((nint)t + 272));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InputIsKeyDown(InputClass* t, uint key) {
        return 0 != *(sbyte*)((nint)t + (nint)(int)key + 8);
    }

    /// <summary>
    /// Reads and clears the moved flag, so each batch of moves is reported once until
    /// InputMouseMove sets the flag again.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InputTakeMouseMoved(InputClass* t) {
        if (*(byte*)((nint)t + 264) != 0)
        {
            *(sbyte*)((nint)t + 264) = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same read-and-clear pattern for the wheel flag set by InputMouseWheel.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InputTakeWheelMoved(InputClass* t) {
        if (*(byte*)((nint)t + 284) != 0)
        {
            *(sbyte*)((nint)t + 284) = 0;
            return true;
        }
        return false;
    }

    internal static unsafe void InputMouseWheel(InputClass* t, int _direction) {
        *(sbyte*)((nint)t + 284) = 1;
        *(int*)((nint)t + 288) = _direction;
    }

    /// <summary>
    /// Returns the last direction stored by InputMouseWheel; it is not cleared when the wheel flag
    /// is taken.
    /// </summary>
    internal static unsafe int InputGetWheelDirection(InputClass* t) {
        return *(int*)((nint)t + 288);
    }

    /// <summary>
    /// Passes the address of ud to _atexit_m.
    /// </summary>
    internal static unsafe void RegisterExitCleanup() {
        _atexit_m((delegate*<void>)(&ud));
    }

    /// <summary>
    /// Copies the open flag byte at +0, four strings at +4, +32, +60 and +88 (28 bytes apart)
    /// through sh, and the vector at +116 through ui.
    /// </summary>
    internal static unsafe TextFileReader* TextFileReaderAssign(TextFileReader* t, TextFileReader* _Right) {
        *(byte*)t = *(byte*)_Right;
        sh((std.am*)((nint)t + 4), (std.am*)((nint)_Right + 4), 0u, uint.MaxValue);
        sh((std.am*)((nint)t + 32), (std.am*)((nint)_Right + 32), 0u, uint.MaxValue);
        sh((std.am*)((nint)t + 60), (std.am*)((nint)_Right + 60), 0u, uint.MaxValue);
        sh((std.am*)((nint)t + 88), (std.am*)((nint)_Right + 88), 0u, uint.MaxValue);
        ui((std.ct*)((nint)t + 116), (std.ct*)((nint)_Right + 116));
        return t;
    }

    /// <summary>
    /// Passes a default iterator tag to select the overload below.
    /// </summary>
    internal static unsafe std.cv* CopyPairs(std.cv* _First, std.cv* _Last, std.cv* _Dest) {
        std._Nonscalar_ptr_iterator_tag _Smanip = default(std._Nonscalar_ptr_iterator_tag);
        return CopyPairs(_First, _Last, _Dest, _Smanip);
    }

    /// <summary>
    /// The allocator passed on is the vector's field at +12.
    /// </summary>
    internal static unsafe std.cv* VectorMoveRange(std.ct* t, std.cv* _First, std.cv* _Last, std.cv* _Ptr) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return up(_First, _Last, _Ptr, (std.cx*)((nint)t + 12), tag);
    }

    /// <summary>
    /// Each 56-byte element holds two strings, at +0 and +28, and both are moved with
    /// StringAssignMove. num is the fixed distance from the destination to the source, so ptr + num
    /// always equals ptr2 and gives the second source string at ptr + num + 28. The return is the
    /// end of the destination range; an empty range returns _Dest.
    /// </summary>
    internal static unsafe std.cv* MovePairs(std.cv* _First, std.cv* _Last, std.cv* _Dest) {
        std.cv* ptr = _Dest;
        std.cv* ptr2 = _First;
        if ((nint)_First != (nint)_Last)
        {
            int num = (int)((nint)_First - (nint)_Dest);
            do
            {
                StringAssignMove((std.am*)ptr, (std.am*)ptr2);
                StringAssignMove((std.am*)((nint)ptr + 28), (std.am*)((nint)ptr + num + 28));
                ptr = (std.cv*)((nint)ptr + 56);
                ptr2 = (std.cv*)((nint)ptr2 + 56);
            }
            while ((nint)ptr2 != (nint)_Last);
        }
        return ptr;
    }

    /// <summary>
    /// Same walk as MovePairs, but both strings of each element go through sh and the source
    /// elements are kept; the result is the end of the destination range.
    /// </summary>
    internal static unsafe std.cv* CopyPairs(std.cv* _First, std.cv* _Last, std.cv* _Dest, std._Nonscalar_ptr_iterator_tag tag) {
        if ((nint)_First != (nint)_Last)
        {
            do
            {
                sh((std.am*)_Dest, (std.am*)_First, 0u, uint.MaxValue);
                sh((std.am*)((nint)_Dest + 28), (std.am*)((nint)_First + 28), 0u, uint.MaxValue);
                _Dest = (std.cv*)((nint)_Dest + 56);
                _First = (std.cv*)((nint)_First + 56);
            }
            while ((nint)_First != (nint)_Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Builds the element at _Pdest through ur from the source's two strings at +0 and +28. A null
    /// destination builds nothing, and if ur throws, the placement delete, which frees nothing,
    /// runs on the destination.
    /// </summary>
    internal static unsafe void PairAllocatorConstructMove(std.cx* _Alval, std.cv* _Pdest, std.cv* _Src) {
        std.cv* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest != null)
            {
                ur((std.cz*)_Pdest, (std.am*)_Src, (std.am*)((nint)_Src + 28));
                flag = true;
                return;
            }
            ptr = null;
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, _Pdest);
            }
        }
    }

    /// <summary>
    /// Compares _Count bytes as unsigned values and returns 1, 0 or -1. The loop continues while
    /// the left byte is at least the right one: a larger left byte returns 1, reaching the last
    /// byte with all equal returns 0, and a smaller left byte at any point returns -1. For example,
    /// "abd" against "abc" with count 3 returns 1; a count of 0 returns 0.
    /// </summary>
    internal static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count) {
        uint num = _Count;
        sbyte* ptr = _First2;
        int result = 0;
        if (_Count != 0)
        {
            byte b = (byte)(*(sbyte*)_First1);
            byte b2 = (byte)(*(sbyte*)_First2);
            if (b >= b2)
            {
                // num2 is the fixed distance between the two arrays, so a single pointer walks
                // both.
                int num2 = (int)((nint)_First1 - (nint)_First2);
                do
                {
                    if (b > b2)
                    {
                        return 1;
                    }
                    if (num == 1)
                    {
                        return 0;
                    }
                    num--;
                    ptr = (sbyte*)((nint)ptr + 1);
                    b = (byte)(*(sbyte*)(num2 + (nint)ptr));
                    b2 = (byte)(*(sbyte*)ptr);
                }
                while (b >= b2);
            }
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Zeroes only the 4-byte slots at +0, +4, +24 and +28.
    /// </summary>
    internal static unsafe ModelClass* ModelConstruct(ModelClass* t) {
        *(int*)t = 0;
        *(int*)((nint)t + 4) = 0;
        *(int*)((nint)t + 24) = 0;
        *(int*)((nint)t + 28) = 0;
        return t;
    }

    internal static unsafe void ModelDestroy(ModelClass* t) {
    }

    /// <summary>
    /// Loading comes first; a load failure returns false without creating buffers, and otherwise
    /// the result of buffer creation is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ModelInitialize(ModelClass* t, ID3D11Device* device, sbyte* textureName) {
        if (!ModelLoad(t, textureName))
        {
            return false;
        }
        int result;
        if (ModelInitializeBuffers(t, device))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal static unsafe void ModelRender(ModelClass* t, ID3D11DeviceContext* deviceContext) {
        ModelRenderBuffers(t, deviceContext);
    }

    /// <summary>
    /// The index count is stored at +20.
    /// </summary>
    internal static unsafe int ModelGetIndexCount(ModelClass* t) {
        return *(int*)((nint)t + 20);
    }

    /// <summary>
    /// The ios subobject sits at +88 and is destroyed after StringStreamDestroy has run on it.
    /// </summary>
    internal static unsafe void StringStreamDestroyBase(std.dc* t) {
        std.dc* t2 = (std.dc*)((nint)t + 88);
        StringStreamDestroy(t2);
        IosDestroy((std.aq*)t2);
    }

    /// <summary>
    /// Needs a get area with at least one byte before the next pointer. A real character that
    /// differs from the previous byte is refused when bit value 2 of the mode word at +64 is set;
    /// otherwise the pointer steps back and the byte is overwritten with _Meta. Putting back -1
    /// only steps back and returns 0.
    /// </summary>
    internal static unsafe int StringBufPutBackFail(std.dd* t, int _Meta) {
        if (Gptr((std.ap*)t) != null && (nuint)(nint)Gptr((std.ap*)t) > (nuint)(nint)Eback((std.ap*)t))
        {
            if (-1 != _Meta)
            {
                sbyte* previous = (sbyte*)((nint)Gptr((std.ap*)t) - 1);
                if ((sbyte)_Meta != *previous && (*(int*)((nint)t + 64) & 2) != 0)
                {
                    return -1;
                }
            }
            Gbump((std.ap*)t, -1);
            if (-1 != _Meta)
            {
                *(sbyte*)Gptr((std.ap*)t) = (sbyte)_Meta;
            }
            return ((-1 == _Meta) ? 0 : _Meta);
        }
        return -1;
    }

    /// <summary>
    /// Returns the byte at the next pointer as an unsigned value, or -1. When the get area is used
    /// up and bit value 4 of +64 is clear, the end is moved up to the high-water mark at +60, first
    /// raised to the put pointer, so written bytes become readable. For example, next and end at
    /// 105, put pointer at 110 and mark at 108: the mark becomes 110, the end is set to 110, and
    /// the byte at 105 is returned.
    /// </summary>
    internal static unsafe int StringBufUnderflow(std.dd* t) {
        int result;
        if (Gptr((std.ap*)t) == null)
        {
            result = -1;
        }
        else if ((nuint)(nint)Gptr((std.ap*)t) < (nuint)(nint)Egptr((std.ap*)t))
        {
            result = *(byte*)Gptr((std.ap*)t);
        }
        else if ((*(int*)((nint)t + 64) & 4) == 0 && Pptr((std.ap*)t) != null && ((nuint)(nint)Pptr((std.ap*)t) > (nuint)(nint)Gptr((std.ap*)t) || (uint)(*(int*)((nint)t + 60)) > (nuint)(nint)Gptr((std.ap*)t)))
        {
            if ((uint)(*(int*)((nint)t + 60)) < (nuint)(nint)Pptr((std.ap*)t))
            {
                *(int*)((nint)t + 60) = (int)Pptr((std.ap*)t);
            }
            Setg((std.ap*)t, Eback((std.ap*)t), Gptr((std.ap*)t), (sbyte*)(*(int*)((nint)t + 60)));
            result = *(byte*)Gptr((std.ap*)t);
        }
        else
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Passes a count of 1 and the character to rn.
    /// </summary>
    internal static unsafe std.am* StringAppendChar(std.am* t, sbyte _Ch) {
        return rn(t, 1u, _Ch);
    }

    /// <summary>
    /// When bit value 1 of +64 is set, the block starting at the get area's begin is freed. Both
    /// areas and the mark at +60 are then cleared, and that bit is cleared too.
    /// </summary>
    internal static unsafe void StringBufTidy(std.dd* t) {
        if ((*(int*)((nint)t + 64) & 1) != 0)
        {
            if (Pptr((std.ap*)t) != null)
            {
                Epptr((std.ap*)t);
            }
            else
            {
                Egptr((std.ap*)t);
            }
            Eback((std.ap*)t);
            delete(Eback((std.ap*)t));
        }
        Setg((std.ap*)t, null, null, null);
        Setp((std.ap*)t, null, null);
        *(int*)((nint)t + 60) = 0;
        *(int*)((nint)t + 64) &= -2;
    }

    /// <summary>
    /// Measures _Right, then passes the whole left string (offset 0, its length from +16) and
    /// _Right with its length to vt; any nonzero result means the strings differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringNotEqual(std.am* _Left, sbyte* _Right) {
        sbyte* ptr = _Right;
        if (*_Right != 0)
        {
            do
            {
                ptr = (sbyte*)((nint)ptr + 1);
            }
            while (*(sbyte*)ptr != 0);
        }
        int num = (int)((nint)ptr - (nint)_Right);
        return (byte)((0 != vt(_Left, 0u, (uint)(*(int*)((nint)_Left + 16)), _Right, (uint)num)) ? 1u : 0u) != 0;
    }

    /// <summary>
    /// Forwards unchanged to SendMessageW.
    /// </summary>
    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam) {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    /// <summary>
    /// Zeroes the input pointer at +16, the graphics pointer at +20 and the bytes at +24 and +25.
    /// </summary>
    internal static unsafe SystemClass* SystemConstruct(SystemClass* t) {
        *(int*)((nint)t + 16) = 0;
        *(int*)((nint)t + 20) = 0;
        *(sbyte*)((nint)t + 24) = 0;
        *(sbyte*)((nint)t + 25) = 0;
        return t;
    }

    internal static unsafe void SystemDestroy(SystemClass* t) {
    }

    /// <summary>
    /// Frees the graphics object first, using the same shutdown, destroy, delete and zero pattern
    /// as GraphicsShutdown, then the input object. It then unregisters the window class named by
    /// the pointer at +0 for the instance at +4, clears the instance and clears applicationHandle.
    /// </summary>
    internal static unsafe void SystemShutdown(SystemClass* t) {
        uint num = (uint)(*(int*)((nint)t + 20));
        if (num != 0)
        {
            GraphicsShutdown((GraphicsClass*)num);
            GraphicsClass* value = (GraphicsClass*)(*(int*)((nint)t + 20));
            if (value != null)
            {
                GraphicsDestroy(value);
                delete((void*)value);
            }
            *(int*)((nint)t + 20) = 0;
        }
        uint num2 = (uint)(*(int*)((nint)t + 16));
        if (num2 != 0)
        {
            InputDestroy((InputClass*)num2);
            delete((void*)num2);
            *(int*)((nint)t + 16) = 0;
        }
        UnregisterClassW((char*)(*(int*)t), (HINSTANCE__*)(*(int*)((nint)t + 4)));
        *(int*)((nint)t + 4) = 0;
        applicationHandle = null;
    }

    /// <summary>
    /// Passes mode 3 to the graphics object when isoptimed is set and mode 1 otherwise; the render
    /// result is returned as is.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SystemRender(SystemClass* t, VisualViewerClass* viewer, [MarshalAs(UnmanagedType.U1)] bool isoptimed) {
        if (isoptimed)
        {
            if (!GraphicsRender((GraphicsClass*)(*(int*)((nint)t + 20)), viewer, 3u))
            {
                return false;
            }
        }
        else if (!GraphicsRender((GraphicsClass*)(*(int*)((nint)t + 20)), viewer, 1u))
        {
            return false;
        }
        return true;
    }

    internal static unsafe int WndProc(HWND__* hwnd, uint umessage, uint wparam, int lparam) {
        // Message 2 posts a quit with exit code 0 and message 16 destroys the window; both return
        // 0 without reaching the handler.
        if (umessage == 2)
        {
            PostQuitMessage(0);
            return 0;
        }
        if (umessage == 16)
        {
            DestroyWindow(hwnd);
            return 0;
        }
        // All other messages go to the handler object held in applicationHandle.
        return SystemMessageHandler(applicationHandle, hwnd, umessage, wparam, lparam);
    }

    /// <summary>
    /// The open state is the byte at +0, which TextFileReaderAssign copies.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TextFileReaderIsOpen(TextFileReader* t) {
        return *(byte*)t != 0;
    }

    /// <summary>
    /// Starts as an empty inline string and hands the right string, offset and count to sh.
    /// </summary>
    internal static unsafe std.am* StringConstruct(std.am* t, std.am* _Right, uint _Roff, uint _Count) {
        *(int*)((nint)t + 20) = 15;
        *(int*)((nint)t + 16) = 0;
        *(sbyte*)t = 0;
        sh(t, _Right, _Roff, _Count);
        return t;
    }

    /// <summary>
    /// Measures _Ptr up to its terminator and passes it with that length and _Off to ws.
    /// </summary>
    internal static unsafe uint StringFind(std.am* t, sbyte* _Ptr, uint _Off) {
        sbyte* ptr = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr = (sbyte*)((nint)ptr + 1);
            }
            while (*(sbyte*)ptr != 0);
        }
        int num = (int)((nint)ptr - (nint)_Ptr);
        return ws(t, _Ptr, _Off, (uint)num);
    }

    /// <summary>
    /// Picks the right string's data from the heap pointer when its capacity is 16 or more,
    /// otherwise from its inline bytes, and passes it with its length to wt.
    /// </summary>
    internal static unsafe uint StringFindFirstOf(std.am* t, std.am* _Right, uint _Off) {
        uint num = *(uint*)((nint)_Right + 16);
        uint num2 = *(uint*)((nint)_Right + 20);
        sbyte* ptr;
        if (16u <= num2)
        {
            ptr = (sbyte*)(*(int*)_Right);
        }
        else
        {
            ptr = (sbyte*)_Right;
        }
        return wt(t, ptr, _Off, num);
    }

    /// <summary>
    /// Same as the overload above, but the length comes from scanning _Ptr for its terminator.
    /// </summary>
    internal static unsafe uint StringFindFirstOf(std.am* t, sbyte* _Ptr, uint _Off) {
        sbyte* ptr = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr = (sbyte*)((nint)ptr + 1);
            }
            while (*(sbyte*)ptr != 0);
        }
        int num = (int)((nint)ptr - (nint)_Ptr);
        return wt(t, _Ptr, _Off, (uint)num);
    }

    /// <summary>
    /// Self-assignment changes nothing. Otherwise t's elements and storage are released, iterator
    /// bookkeeping is swapped, the three pointers are taken from _Right, and _Right is left with
    /// null pointers and no storage.
    /// </summary>
    internal static unsafe std.ct* VectorMoveAssign(std.ct* t, std.ct* _Right) {
        if ((nint)t != (nint)_Right)
        {
            VectorTidy(t);
            SwapAll((std._Container_base0*)t, (std._Container_base0*)_Right);
            *(int*)t = *(int*)_Right;
            *(int*)((nint)t + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)t + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
        return t;
    }

    /// <summary>
    /// Same aliasing rule as ViewerListPushBack with 56-byte elements: an element taken from the
    /// vector itself is located by index before wz runs and read back afterwards. For example,
    /// first at 1000 and _Val at 1112 give index 2. A copy into new storage goes through ur on the
    /// aliased path and through xg otherwise.
    /// </summary>
    internal static unsafe void PairVectorPushBack(std.ct* t, std.cv* _Val) {
        uint last = (uint)(*(int*)((nint)t + 4));
        if ((nuint)(nint)_Val < last && (uint)(*(int*)t) <= (nuint)(nint)_Val)
        {
            nint num = ((nint)_Val - *(int*)t) / 56;
            if ((int)last == *(int*)((nint)t + 8))
            {
                wz(t, 1u);
            }
            std.cv* ptr2 = (std.cv*)(*(int*)t + num * 56);
            std.cv* target = (std.cv*)(*(int*)((nint)t + 4));
            bool flag = false;
            try
            {
                if (target != null)
                {
                    ur((std.cz*)target, (std.am*)ptr2, (std.am*)((nint)ptr2 + 28));
                }
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    delete((void*)target, (void*)target);
                }
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 56;
        }
        else
        {
            if ((int)last == *(int*)((nint)t + 8))
            {
                wz(t, 1u);
            }
            void* ptr5 = (void*)(*(int*)((nint)t + 4));
            bool flag2 = false;
            try
            {
                if (ptr5 != null)
                {
                    xg((std.cz*)ptr5, (std.cz*)_Val);
                }
                flag2 = true;
            }
            finally
            {
                if (!flag2)
                {
                    delete(ptr5, ptr5);
                }
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 56;
        }
    }

    /// <summary>
    /// Forwards with the allocator at +12 and a default iterator tag to xh.
    /// </summary>
    internal static unsafe std.cv* VectorCopyRange(std.ct* t, std.cw _First, std.cw _Last, std.cv* _Ptr) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        return xh(_First, _Last, _Ptr, (std.cx*)((nint)t + 12), tag);
    }

    /// <summary>
    /// Builds the element at _Pdest as a copy of _Src through xg; a null destination builds
    /// nothing, and a throw runs the placement delete, which frees nothing.
    /// </summary>
    internal static unsafe void PairAllocatorConstructCopy(std.cx* _Alval, std.cv* _Pdest, std.cv* _Src) {
        std.cv* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest != null)
            {
                xg((std.cz*)_Pdest, (std.cz*)_Src);
                flag = true;
                return;
            }
            ptr = null;
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, _Pdest);
            }
        }
    }

    /// <summary>
    /// Same guarded pattern as above, building the element through xf.
    /// </summary>
    internal static unsafe void PairAllocatorConstruct(std.cx* _Alval, std.cv* _Pdest, std.cv* _Src) {
        std.cv* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest != null)
            {
                xf(_Pdest, _Src);
                flag = true;
                return;
            }
            ptr = null;
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, _Pdest);
            }
        }
    }

    /// <summary>
    /// Forwards with the allocator at +12, 0u and a default iterator tag to xi.
    /// </summary>
    internal static unsafe std.cv* VectorCopyPairs(std.ct* t, std.cv* _First, std.cv* _Last, std.cv* _Ptr) {
        std._Nonscalar_ptr_iterator_tag _Smanip = default(std._Nonscalar_ptr_iterator_tag);
        return xi(_First, _Last, _Ptr, (std.cx*)((nint)t + 12), 0u, _Smanip);
    }

    /// <summary>
    /// Zeroes the 4-byte slots +508 to +524, including the depth array at +512 and the image buffer
    /// at +520, and the position floats at +472, +476 and +480.
    /// </summary>
    internal static unsafe ViewerClass* ViewerConstruct(ViewerClass* t) {
        *(int*)((nint)t + 508) = 0;
        *(int*)((nint)t + 512) = 0;
        *(int*)((nint)t + 516) = 0;
        *(int*)((nint)t + 520) = 0;
        *(int*)((nint)t + 524) = 0;
        *(float*)((nint)t + 472) = 0f;
        *(float*)((nint)t + 476) = 0f;
        *(float*)((nint)t + 480) = 0f;
        return t;
    }

    internal static unsafe void ViewerDestroy(ViewerClass* t) {
    }

    /// <summary>
    /// Returns the 4-byte value at +512 as the CUDA array pointer.
    /// </summary>
    internal static unsafe cudaArray* ViewerGetDepthArray(ViewerClass* t) {
        return (cudaArray*)(*(int*)((nint)t + 512));
    }

    /// <summary>
    /// Allocates the image buffer on the first call, sized as the product of the ints at +136 and
    /// +132 times 3 bytes; for example 640 by 480 gives 921600 bytes. Later calls return the same
    /// buffer.
    /// </summary>
    internal static unsafe byte* ViewerGetImageBuffer(ViewerClass* t) {
        if (*(int*)((nint)t + 520) == 0)
        {
            *(int*)((nint)t + 520) = (int)NativeAlloc((uint)(*(int*)((nint)t + 136) * *(int*)((nint)t + 132) * 3));
        }
        return (byte*)(*(int*)((nint)t + 520));
    }

    /// <summary>
    /// Copies the three position floats into _p and returns _p.
    /// </summary>
    internal static unsafe float3* ViewerGetPosition(ViewerClass* t, float3* _p) {
        _p->x = *(float*)((nint)t + 472);
        *(float*)((nint)_p + 4) = *(float*)((nint)t + 476);
        *(float*)((nint)_p + 8) = *(float*)((nint)t + 480);
        return _p;
    }

    /// <summary>
    /// Returns false only when the DLL-entry reason has been set (is not uint.MaxValue), the other
    /// reason is still uint.MaxValue, and the DLL-entry reason is 1 or 0; every other combination
    /// allows native initialisation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitializationAllowed() {
        if (__native_dllmain_reason != uint.MaxValue && __native_vcclrit_reason == uint.MaxValue && (1 == __native_dllmain_reason || __native_dllmain_reason == 0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps both the exception that stopped module loading and the one that occurred while
    /// cleaning up after it.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module uninitializer; InitializeUninitializer uses this to register
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the native GUID field by field: a 4-byte value at +0, two 2-byte values at +4 and +6,
    /// then the eight bytes +8 to +15, in the order the Guid constructor takes them.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToManagedGuid(_GUID* guid) {
        return new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    /// <summary>
    /// Keeps a boxed int.MaxValue reachable until this point and returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie) {
        GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        // True when yj() holds while oe is false, or when yk() holds while og is false and the
        // native startup state is still __uninitialized.
        if ((yj() && !oe) || (yk() && !og && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            return true;
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializationFlag() {
        return of;
    }

    internal static void ResetInitialized() {
        initialized = 0;
    }

    internal static void ResetUninitialized() {
        uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain() {
        isDefaultDomain = false;
    }

    internal static void ResetVtablesState() {
        vtablesState = b.Progress.State.NotStarted;
    }

    internal static void ResetNativeState() {
        nativeState = b.Progress.State.NotStarted;
    }

    internal static void ResetPerProcessState() {
        perProcessState = b.Progress.State.NotStarted;
    }

    internal static void ResetPerAppDomainState() {
        perAppDomainState = b.Progress.State.NotStarted;
    }

    /// <summary>
    /// The message is placed in the GC root before yn runs, so a later GcRootGet returns this
    /// step's text.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* t) {
        GcRootSet((dr*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        yn();
    }

    /// <summary>
    /// The message is set before DomainUnload is registered, as in the method above.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* t) {
        GcRootSet((dr*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks() {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears oe. Only when ok is set does it also run _cexit, return the
    /// native startup state to __uninitialized and clear ok; og is cleared in every case and the
    /// result is 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie) {
        _exit_callback();
        oe = false;
        if (ok)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            ok = false;
        }
        og = false;
        return 0;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object source, EventArgs arguments) {
        // Acts only once initialization has completed and only for the first caller, because the
        // exchange returns 0 just once. oh is decremented before the app exit callbacks run, and
        // ze runs afterwards only when that decrement reached 0.
        if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            bool flag = Interlocked.Decrement(ref oh) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                ze();
            }
        }
    }

    /// <summary>
    /// Repeats the DomainUnload sequence for a failed load. Any exception thrown during it is
    /// rethrown as a nested module-load exception that carries innerException, the failure that
    /// started the cleanup.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(b.LanguageSupport* t, Exception innerException) {
        try
        {
            bool flag = Interlocked.Decrement(ref oh) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                ze();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* t) {
        GcRootConstruct((dr*)t);
        return t;
    }

    [SecurityCritical]
    internal static unsafe void LanguageSupportDestroy(b.LanguageSupport* t) {
        GcRootDestroy((dr*)t);
    }

    /// <summary>
    /// Loads the module: a failure message is placed in the GC root, oh is incremented, and zb
    /// runs. Any exception leads to Cleanup, when the increment happened, and then to a
    /// ModuleLoadException with whatever message the GC root holds at that moment, so later steps
    /// that replace the message change the reported text.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Initialize(b.LanguageSupport* t) {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            GcRootSet((dr*)t, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment runs in the finally of an empty try inside a constrained region,
                // so it and the flag change cannot be separated by an asynchronous abort; the flag
                // tells the catch blocks whether Cleanup has a count to undo.
                Interlocked.Increment(ref oh);
                flag = true;
            }
            zb(t);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                Cleanup(t, innerException);
            }
            ThrowModuleLoadException(GcRootGet((dr*)t), innerException);
        }
        catch
        {
            if (flag)
            {
                Cleanup(t, null);
            }
            ThrowModuleLoadException(GcRootGet((dr*)t), (Exception)null);
        }
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value as a 4-byte int at +0.
    /// GcRootSet changes the target, GcRootGet reads it back as a string, and GcRootDestroy frees
    /// the handle and zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe dr* GcRootConstruct(dr* t) {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)t = (int)intPtr.ToPointer();
        return t;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void GcRootDestroy(dr* t) {
        IntPtr value = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)t = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe dr* GcRootSet(dr* t, string message) {
        IntPtr value = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = message;
        return t;
    }

    [SecuritySafeCritical]
    internal static unsafe string GcRootGet(dr* t) {
        IntPtr value = new IntPtr(*(int*)t);
        GCHandle gCHandle = (GCHandle)value;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Takes lock id 0 inside the finally of an empty try, so acquiring the lock and recording it
    /// cannot be separated, then frees every node of the chain held in oq. Each node's first word
    /// links to the next node; oq moves past a node before that node is deleted, and the lock is
    /// released only if it was taken.
    /// </summary>
    internal static unsafe void ReleaseFacets() {
        bool flag = false;
        int lockId = 0;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                LockitLock(lockId);
                flag = true;
            }
            while (oq != null)
            {
                std._Fac_node* ptr = oq;
                oq = (std._Fac_node*)(*(int*)oq);
                // Flag 1 makes FacetNodeDelete free the node's memory as well as destroy it.
                FacetNodeDelete(ptr, 1u);
            }
        }
        finally
        {
            if (flag)
            {
                LockitUnlock(lockId);
            }
        }
    }

    /// <summary>
    /// FacetNodeDestroy always runs; the memory is freed only when bit value 1 of flags is set. The
    /// same pointer is returned either way.
    /// </summary>
    internal static unsafe void* FacetNodeDelete(std._Fac_node* t, uint flags) {
        FacetNodeDestroy(t);
        if ((flags & 1u) != 0u)
        {
            delete((void*)t);
        }
        return (void*)t;
    }

    /// <summary>
    /// Registers ReleaseFacetsCallback on the per-app-domain exit list.
    /// </summary>
    internal static unsafe void RegisterFacetRelease() {
        _atexit_m_appdomain((delegate*<void>)(&ReleaseFacetsCallback));
    }

    internal static void ReleaseFacetsCallback() {
        ReleaseFacets();
    }

    /// <summary>
    /// Builds an 8-byte node: +0 holds the node currently in oq and +4 the facet. The new node is
    /// then stored back into oq, so the chain reads newest first.
    /// </summary>
    internal static unsafe void FacetRegisterNode(std.locale.facet* t) {
        std._Fac_node* ptr = (std._Fac_node*)@new(8u);
        std._Fac_node* ptr2;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)oq;
                *(int*)((nint)ptr + 4) = (int)t;
                ptr2 = ptr;
                flag = true;
            }
            else
            {
                ptr2 = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr);
            }
        }
        oq = ptr2;
    }

    /// <summary>
    /// Returns the boxed GCHandle for the lock object, or null when lockHandle is null.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockObjectHandle() {
        if (lockHandle != null)
        {
            IntPtr ptr = new IntPtr(lockHandle);
            return (ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr);
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value) {
        // lockHandle is cleared before AllocLockHandle runs.
        lockHandle = null;
        AllocLockHandle(value);
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LockObjectExists() {
        return GetLockObject() != null;
    }

    /// <summary>
    /// The lock is reference-counted. The first reference creates the lock object and resets the
    /// count. When RemoveLockReference takes the count back to 0, FreeLockHandle runs.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference() {
        if (!LockObjectExists())
        {
            SetLockObject(new object());
            lockCount = 0;
        }
        // The count is raised on every call, including the one that created the lock object.
        lockCount++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void RemoveLockReference() {
        // RemoveLockReference pairs with AddLockReference; when the count reaches exactly 0 the
        // lock handle is freed.
        lockCount--;
        if (lockCount == 0)
        {
            FreeLockHandle();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock() {
        // Monitor.Enter is given whatever GetLockObject returns; TryEnterLock and TryExitLock
        // check that it exists before calling this and ExitLock.
        Monitor.Enter(GetLockObject());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock() {
        Monitor.Exit(GetLockObject());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock() {
        // Returns false without locking when no lock object exists.
        bool result = false;
        if (LockObjectExists())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock() {
        bool result = false;
        if (LockObjectExists())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock() {
        // Adds a reference, creating the lock object if needed, and reports whether it now exists;
        // _initatexit_m and _initatexit_app_domain allocate their lists only when this is true.
        AddLockReference();
        return LockObjectExists();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void TerminateLock() {
        RemoveLockReference();
    }

    /// <summary>
    /// Appends func to an exit list whose begin and end pointers are stored encoded. It returns -1
    /// for a null func, when no lock object exists, or when memory cannot be found, and 0 after a
    /// successful append. All list changes happen while the lock is held, and the lock is released
    /// in the finally block.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void** __ponexitend_e, void** __ponexitbegin_e) {
        delegate*<void> result = null;
        if (func == null)
        {
            return -1;
        }
        bool flag = true;
        if (TryEnterLock() == flag)
        {
            try
            {
                void* ptr = (void*)DecodePointer((void*)(*(int*)__ponexitbegin_e));
                void* ptr2 = (void*)DecodePointer((void*)(*(int*)__ponexitend_e));
                int num = (int)((nint)ptr2 - (nint)ptr);
                // Grows the block when the used slot count, bytes divided by 4, has reached the
                // capacity in __pexit_list_size.
                if ((uint)(*(int*)__pexit_list_size - 1) < ((uint)num >> 2))
                {
                    try
                    {
                        // The byte size grows by itself but by at most 2048, and the capacity
                        // grows by itself but by at most 512. For example, capacity 32 (128 bytes)
                        // becomes 256 bytes and 64 slots; capacity 600 (2400 bytes) becomes 4448
                        // bytes and 1112 slots.
                        uint num2 = (uint)(*(int*)__pexit_list_size * 4);
                        uint num3 = ((num2 < 2048) ? num2 : 2048u);
                        IntPtr newSize = new IntPtr((int)(num2 + num3));
                        IntPtr intPtr = new IntPtr(ptr);
                        IntPtr intPtr2 = Marshal.ReAllocHGlobal(intPtr, newSize);
                        // The end pointer is rebuilt from the new block plus the old used length
                        // num, because the block may have moved.
                        ptr2 = (void*)((nint)intPtr2.ToPointer() + num);
                        ptr = (void*)intPtr2.ToPointer();
                        uint num4 = (uint)(*(int*)__pexit_list_size);
                        uint num5 = ((num4 < 512) ? num4 : 512u);
                        *(int*)__pexit_list_size = (int)(num4 + num5);
                    }
                    catch (OutOfMemoryException)
                    {
                        // If the larger growth fails, the block is grown by just 8 bytes, two more
                        // slots; the end pointer is moved by the same distance as the block's
                        // start.
                        IntPtr newSize2 = new IntPtr(*(int*)__pexit_list_size * 4 + 8);
                        IntPtr intPtr3 = new IntPtr(ptr);
                        IntPtr intPtr4 = Marshal.ReAllocHGlobal(intPtr3, newSize2);
                        ptr2 = (void*)((nint)intPtr4.ToPointer() - (nint)ptr + (nint)ptr2);
                        ptr = (void*)intPtr4.ToPointer();
                        *(int*)__pexit_list_size = *(int*)__pexit_list_size + 2;
                    }
                }
                *(int*)ptr2 = (int)(void*)func;
                ptr2 = (void*)((nint)ptr2 + 4);
                result = func;
                *(int*)__ponexitbegin_e = (int)EncodePointer(ptr);
                *(int*)__ponexitend_e = (int)EncodePointer(ptr2);
            }
            catch (OutOfMemoryException)
            {
            }
            finally
            {
                TryExitLock();
            }
            if (result != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts the process-wide exit list as an empty 128-byte block of 32 four-byte slots, with
    /// begin equal to end, both encoded. The result is 1 only when the lock could be initialised,
    /// and 0 otherwise.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        bool flag = true;
        int result = 0;
        if (InitializeLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (void*)EncodePointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the per-app-domain list, but it returns 1 even when the lock could not be
    /// initialised and nothing was allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        bool flag = true;
        if (InitializeLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (void*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// The module is the one containing b.ThisModule.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The incoming function pointer carries a metadata token rather than an address: it is
    /// resolved to a method in this module and that method's native entry point is returned.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
