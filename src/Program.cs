/*
 * Builds the viewer's system objects in the module's own memory and links them through pointer
 * slots at fixed offsets. It then creates the Direct3D device and swap chain, registers the back
 * buffer with CUDA and loads the model. A window class and a window are registered and created,
 * and one viewer is pushed onto viewerList. A message loop then renders, for every message it
 * removes, one timed frame per listed viewer. Finally the frame count and average time are printed
 * and the system is shut down.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// The window procedure as the window stand-in calls it.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.StdCall)]
internal unsafe delegate int WNDPROC(HWND__* hwnd, uint umessage, uint wparam, int lparam);

internal partial class Module1
{
    /// <summary>
    /// Kept in a static field so the delegate stays alive while the window class holds the function
    /// pointer made from it.
    /// </summary>
    internal static unsafe WNDPROC windowProcedure = WndProc;

    /// <summary>
    /// Starts the module, builds the viewer's system on the stand-ins and runs it: each message goes
    /// to WndProc, then one timed frame is rendered for each listed viewer, until Escape or quit.
    /// </summary>
    internal static unsafe int Main(string[] args) {
        Initialize(LanguageSupportConstruct((b.LanguageSupport*)@new(4u)));
        SystemClass* system = SystemConstruct((SystemClass*)@new(28u));
        // The 292 bytes are zero-filled by NewCopy before the constructor runs.
        InputClass* input = InputConstruct((InputClass*)NewCopy(new byte[292]));
        GraphicsClass* graphics = GraphicsConstruct((GraphicsClass*)@new(16u));
        *(int*)((nint)system + 16) = (int)input;
        *(int*)((nint)system + 20) = (int)graphics;
        D3DClass* d3d = D3DConstruct((D3DClass*)@new(192u));
        *(int*)graphics = (int)d3d;
        // The first two fields of DXGI_SWAP_CHAIN_DESC are the buffer width and height. Everything
        // else stays zero.
        DXGI_SWAP_CHAIN_DESC desc = default(DXGI_SWAP_CHAIN_DESC);
        *(int*)(&desc) = 640;
        *(int*)((nint)(&desc) + 4) = 480;
        *(int*)((nint)graphics + 4) = (int)@new(4u);
        ModelClass* model = ModelConstruct((ModelClass*)@new(32u));
        *(int*)((nint)graphics + 8) = (int)model;
        *(int*)((nint)graphics + 12) = (int)DepthShaderConstruct((DepthShaderClass*)@new(16u));
        string modelFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cube.txt");
        // The steps stop at the first failure. The swap chain, device, context, back buffer and
        // CUDA resource are written into the D3D object's slots at +136, +140, +144, +148 and
        // +172, which D3DRender and D3DShutdown read.
        if (D3D11CreateDeviceAndSwapChain(null, (D3D_DRIVER_TYPE)1, null, 0u, null, 0u, 7u, &desc, (IDXGISwapChain**)((nint)d3d + 136), (ID3D11Device**)((nint)d3d + 140), null, (ID3D11DeviceContext**)((nint)d3d + 144)) < 0 || IDXGISwapChain_GetBuffer((IDXGISwapChain*)(*(int*)((nint)d3d + 136)), 0u, null, (void**)((nint)d3d + 148)) < 0 || cudaGraphicsD3D11RegisterResource((cudaGraphicsResource**)((nint)d3d + 172), (ID3D11Resource*)(*(int*)((nint)d3d + 148)), 0u) != cudaError.cudaSuccess || !ModelInitialize(model, D3DGetDevice(d3d), (sbyte*)NewCopy(Encoding.Default.GetBytes(modelFile + "\0"))))
        {
            Console.Error.WriteLine("The viewer's graphics could not be made.");
            return 1;
        }
        applicationHandle = system;
        // The same UTF-16, zero-terminated name serves as the window class name and the window
        // title.
        char* name = (char*)NewCopy(Encoding.Unicode.GetBytes("Viewer\0"));
        *(int*)system = (int)name;
        *(int*)((nint)system + 4) = 0;
        // 48 is the 32-bit cbSize of WNDCLASSEXW. The window procedure goes at +8 and the class
        // name at +40.
        tagWNDCLASSEXW* wc = (tagWNDCLASSEXW*)NewCopy(new byte[48]);
        *(int*)wc = 48;
        *(int*)((nint)wc + 8) = (int)Marshal.GetFunctionPointerForDelegate(windowProcedure);
        *(int*)((nint)wc + 40) = (int)name;
        RegisterClassExW(wc);
        *(int*)((nint)system + 8) = (int)CreateWindowExW(0u, name, name, 0u, 0, 0, 640, 480, null, null, null, null);
        // The height is set at +132 and the width at +136. D3DRender copies width × height × 3
        // bytes, which is 921600 here.
        ViewerClass* viewer = ViewerConstruct((ViewerClass*)@new(528u));
        *(int*)((nint)viewer + 132) = 480;
        *(int*)((nint)viewer + 136) = 640;
        fixed (std.cb* list = &viewerList)
        {
            ViewerListPushBack(list, &viewer);
            StopWatchInterface* timer;
            sdkCreateTimer(&timer);
            tagMSG msg = default(tagMSG);
            int frames = 0;
            // 18 is WM_QUIT and 27 the Escape key.
            while (PeekMessageW(&msg, null, 0u, 0u, 1u) != 0 && *(int*)((nint)(&msg) + 4) != 18)
            {
                DispatchMessageW(&msg);
                if (InputIsKeyDown(input, 27u))
                {
                    break;
                }
                // Walks the list 4 bytes at a time, from first to last. Each slot holds a viewer
                // pointer.
                for (int num = *(int*)list; num != *(int*)((nint)list + 4); num += 4)
                {
                    StopWatchStart((StopWatchWin*)timer);
                    SystemRender(system, (VisualViewerClass*)(*(int*)num), false);
                    StopWatchStop((StopWatchWin*)timer);
                    // frames counts rendered viewer frames, not loop passes.
                    frames++;
                }
            }
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} frames, {1:0.000} ms average frame time", frames, StopWatchGetAverageTime((StopWatchWin*)timer)));
        }
        SystemShutdown(system);
        return 0;
    }

    /// <summary>
    /// A copy of the bytes in the module's own memory.
    /// </summary>
    internal static unsafe void* NewCopy(byte[] bytes) {
        // Copies the managed bytes into memory from @new, whose address does not move. The memory
        // is not freed here.
        void* ptr = @new((uint)bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)ptr, bytes.Length);
        return ptr;
    }
}
