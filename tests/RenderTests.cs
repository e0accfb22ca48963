/*
 * Drives the D3D11 setup, window procedure, rendering, model, depth shader and shutdown code
 * against a 4 by 2 back buffer, building the native objects by hand and reading their fields at
 * fixed offsets. NewD3D creates the device, context, swap chain, back buffer and CUDA
 * registration, which GraphicsRender and SystemRender reach through the D3D object. NewGraphics
 * links a graphics object to that D3D object, and NewViewer gives a viewer a filled image. Tests
 * that set Module1.applicationHandle, which WndProc and SystemShutdown use, either clear it again
 * or let shutdown clear it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public unsafe class RenderTests
{
    /// <summary>
    /// Back buffer and viewer image size; the image takes Width * Height * 3 = 24 bytes.
    /// </summary>
    private const int Width = 4;
    private const int Height = 2;

    private static char* WideString(string text)
    {
        return (char*)Module1.NewCopy(Encoding.Unicode.GetBytes(text + "\0"));
    }

    private static ushort RegisterClass(string name)
    {
        // With 32-bit pointers WNDCLASSEXW is 48 bytes, with cbSize at 0 and the class name
        // pointer at 40.
        tagWNDCLASSEXW* wc = Native.Zeroed<tagWNDCLASSEXW>(48u);
        *(int*)wc = 48;
        *(int*)((nint)wc + 40) = (int)WideString(name);
        // Returns the class atom, or 0 if registration fails, for example while the name is still
        // registered.
        return Module1.RegisterClassExW(wc);
    }

    /// <summary>
    /// A D3D class with device, context, swap chain, back buffer and its CUDA registration.
    /// </summary>
    private static D3DClass* NewD3D()
    {
        // The 192-byte D3D object receives the swap chain, device and context at offsets 136, 140
        // and 144, the back buffer at 148 and the CUDA graphics resource at 172, where the render
        // code reads them.
        D3DClass* d3d = Module1.D3DConstruct((D3DClass*)Module1.@new(192u));
        DXGI_SWAP_CHAIN_DESC* desc = Native.Zeroed<DXGI_SWAP_CHAIN_DESC>(60u);
        *(int*)desc = Width;
        *(int*)((nint)desc + 4) = Height;
        // Only width and height are set in the swap chain description; every other field stays
        // zero.
        Assert.Equal(0, Module1.D3D11CreateDeviceAndSwapChain(null, 0, null, 0u, null, 0u, 7u, desc, (IDXGISwapChain**)((nint)d3d + 136), (ID3D11Device**)((nint)d3d + 140), null, (ID3D11DeviceContext**)((nint)d3d + 144)));
        Assert.Equal(0, Module1.IDXGISwapChain_GetBuffer((IDXGISwapChain*)(*(int*)((nint)d3d + 136)), 0u, null, (void**)((nint)d3d + 148)));
        Assert.Equal(cudaError.cudaSuccess, Module1.cudaGraphicsD3D11RegisterResource((cudaGraphicsResource**)((nint)d3d + 172), (ID3D11Resource*)(*(int*)((nint)d3d + 148)), 0u));
        return d3d;
    }

    private static GraphicsClass* NewGraphics(D3DClass* d3d)
    {
        // The graphics object's first field points at the D3D object it renders through.
        GraphicsClass* graphics = Module1.GraphicsConstruct((GraphicsClass*)Module1.@new(16u));
        *(int*)graphics = (int)d3d;
        return graphics;
    }

    private static VisualViewerClass* NewViewer()
    {
        // The viewer is zeroed before construction, and height (offset 132) and width (offset 136)
        // are set before the image buffer is fetched.
        ViewerClass* viewer = Module1.ViewerConstruct((ViewerClass*)Native.Zeroed<ViewerClass>(528u));
        *(int*)((nint)viewer + 132) = Height;
        *(int*)((nint)viewer + 136) = Width;
        byte* image = Module1.ViewerGetImageBuffer(viewer);
        for (int i = 0; i < Width * Height * 3; i++)
        {
            // Fills byte i with i * 7 + 1 (1, 8, 15, … 162), so each of the 24 bytes is distinct
            // and nonzero.
            image[i] = (byte)(i * 7 + 1);
        }
        return (VisualViewerClass*)viewer;
    }

    private static ID3D11Buffer* NewBuffer(ID3D11Device* device, int byteWidth, int usage, int bind, int cpuAccess)
    {
        // Six ints laid out as D3D11_BUFFER_DESC: byte width, usage, bind flags, CPU access flags,
        // misc flags and structure stride.
        int* desc = stackalloc int[6];
        desc[0] = byteWidth;
        desc[1] = usage;
        desc[2] = bind;
        desc[3] = cpuAccess;
        desc[4] = 0;
        desc[5] = 0;
        int buffer = 0;
        Assert.Equal(0, Module1.ID3D11Device_CreateBuffer(device, (D3D11_BUFFER_DESC*)desc, null, (ID3D11Buffer**)(&buffer)));
        return (ID3D11Buffer*)buffer;
    }

    private static int LastCopyKind(D3DClass* d3d)
    {
        // Follows the CUDA resource pointer at offset 172 to the object at its +4 and reads the
        // int at +16, the value the tests compare after each render.
        int resource = *(int*)((nint)d3d + 172);
        return *(int*)(*(int*)(resource + 4) + 16);
    }

    [Fact]
    public void WindowMessagesGoThroughTheSystemToTheInputState()
    {
        Assert.NotEqual(0, RegisterClass("ViewerMessages"));
        HWND__* hwnd = Module1.CreateWindowExW(0u, WideString("ViewerMessages"), null, 0u, 0, 0, Width, Height, null, null, null, null);
        SystemClass* system = Module1.SystemConstruct((SystemClass*)Module1.@new(28u));
        InputClass* input = Native.Zeroed<InputClass>(292u);
        *(int*)((nint)system + 16) = (int)input;
        Module1.applicationHandle = system;

        // 256 and 257 are WM_KEYDOWN and WM_KEYUP, carrying virtual key 65 in wParam.
        Module1.WndProc(hwnd, 256u, 65u, 0);
        Assert.True(Module1.InputIsKeyDown(input, 65u));
        Module1.WndProc(hwnd, 257u, 65u, 0);
        Assert.False(Module1.InputIsKeyDown(input, 65u));
        // WM_LBUTTONDOWN packs y into the high word of lParam and x into the low word, here (100,
        // 50).
        Module1.WndProc(hwnd, 513u, 1u, 50 << 16 | 100);
        // A WM_MOUSEMOVE with wParam 0, no button held, does not count as a move; with wParam 1
        // (MK_LBUTTON) it does, and going from (100, 50) to (90, 60) gives -10 and 10.
        Module1.WndProc(hwnd, 512u, 0u, 70 << 16 | 80);
        Assert.False(Module1.InputTakeMouseMoved(input));
        Module1.WndProc(hwnd, 512u, 1u, 60 << 16 | 90);
        Assert.True(Module1.InputTakeMouseMoved(input));
        Assert.Equal(-10, *(int*)input);
        Assert.Equal(10, *(int*)((nint)input + 4));
        // WM_MOUSEWHEEL carries the wheel delta in the high word of wParam: -120 gives direction
        // -1, and +120 gives 1.
        Module1.WndProc(hwnd, 522u, unchecked((uint)(-120 << 16)), 0);
        Assert.Equal(-1, Module1.InputGetWheelDirection(input));
        Module1.WndProc(hwnd, 522u, 120u << 16, 0);
        Assert.True(Module1.InputTakeWheelMoved(input));
        Assert.Equal(1, Module1.InputGetWheelDirection(input));
        // 129 is WM_NCCREATE, which must return 1.
        Assert.Equal(1, Module1.WndProc(hwnd, 129u, 0u, 0));

        // WM_CLOSE returns 0; WM_DESTROY then leaves a WM_QUIT (18), which PeekMessageW finds and
        // removes with PM_REMOVE.
        Assert.Equal(0, Module1.WndProc(hwnd, 16u, 0u, 0));
        Assert.Equal(0, Module1.DestroyWindow(hwnd));
        Assert.Equal(0, Module1.WndProc(hwnd, 2u, 0u, 0));
        tagMSG* msg = Native.Zeroed<tagMSG>(28u);
        Assert.Equal(1, Module1.PeekMessageW(msg, null, 0u, 0u, 1u));
        Assert.Equal(18, *(int*)((nint)msg + 4));
        // Clears the global so that later tests do not reach this system.
        Module1.applicationHandle = null;
    }

    [Fact]
    public void SystemRenderPresentsTheViewerImage()
    {
        // The render writes a copy of the viewer image to the file named by VIEWER_FRAME; the
        // variable is cleared in finally so later renders do not find it.
        string frame = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("VIEWER_FRAME", frame);
        D3DClass* d3d = NewD3D();
        SystemClass* system = Module1.SystemConstruct((SystemClass*)Module1.@new(28u));
        *(int*)((nint)system + 20) = (int)NewGraphics(d3d);
        VisualViewerClass* viewer = NewViewer();
        byte* image = Module1.ViewerGetImageBuffer((ViewerClass*)viewer);
        try
        {
            // Passing true yields copy kind 3 and passing false yields 1, as read back through
            // LastCopyKind after each render.
            Assert.True(Module1.SystemRender(system, viewer, true));
            Assert.Equal(3, LastCopyKind(d3d));
            // The expected file is a binary PPM: the P6 header with width 4, height 2 and maximum
            // 255, followed by the 24 image bytes.
            byte[] expected = Encoding.ASCII.GetBytes("P6\n4 2\n255\n").Concat(Enumerable.Range(0, 24).Select(i => image[i])).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(frame));
            Assert.True(Module1.SystemRender(system, viewer, false));
            Assert.Equal(1, LastCopyKind(d3d));
        }
        finally
        {
            Environment.SetEnvironmentVariable("VIEWER_FRAME", null);
        }
        // Rendering must not replace the viewer's image buffer.
        Assert.Equal((nint)image, (nint)Module1.ViewerGetImageBuffer((ViewerClass*)viewer));
    }

    [Fact]
    public void RenderingFailsWithoutItsObjectsWithABadModeAndAfterARestart()
    {
        D3DClass* d3d = NewD3D();
        GraphicsClass* graphics = NewGraphics(d3d);
        VisualViewerClass* viewer = NewViewer();
        // Mode 7 is refused and mode 1 is accepted.
        Assert.False(Module1.GraphicsRender(graphics, viewer, 7u));
        Assert.True(Module1.GraphicsRender(graphics, viewer, 1u));
        int resource = *(int*)((nint)d3d + 172);
        *(int*)((nint)d3d + 172) = 0;
        Assert.False(Module1.GraphicsRender(graphics, viewer, 1u));
        *(int*)((nint)d3d + 172) = resource;
        // Once D3DRestart succeeds, rendering with the same graphics object and viewer fails.
        Assert.True(Module1.D3DRestart(d3d));
        Assert.False(Module1.GraphicsRender(graphics, viewer, 1u));
    }

    [Fact]
    public void ViewerGivesItsDepthArrayAndPosition()
    {
        ViewerClass* viewer = (ViewerClass*)NewViewer();
        *(int*)((nint)viewer + 512) = 0x1234;
        *(float*)((nint)viewer + 472) = 1.5f;
        *(float*)((nint)viewer + 476) = -2f;
        *(float*)((nint)viewer + 480) = 3f;
        // The depth array pointer was stored at 512 and the position at 472, 476 and 480, and the
        // getters must return those values unchanged.
        Assert.Equal(0x1234, (int)Module1.ViewerGetDepthArray(viewer));
        float3 position;
        Module1.ViewerGetPosition(viewer, &position);
        Assert.Equal(new[] { 1.5f, -2f, 3f }, new[] { position.x, position.y, position.z });
    }

    [Fact]
    public void ModelLoadsTheShippedFileAndBindsItsBuffers()
    {
        D3DClass* d3d = NewD3D();
        ModelClass* model = Module1.ModelConstruct((ModelClass*)Module1.@new(32u));
        // A file that does not exist makes ModelInitialize return false.
        Assert.False(Module1.ModelInitialize(model, Module1.D3DGetDevice(d3d), Native.CString("missing.txt")));
        // cube.txt is expected next to the test assembly.
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cube.txt");
        Assert.True(Module1.ModelInitialize(model, Module1.D3DGetDevice(d3d), Native.CString(path)));
        // The cube gives 36 indices; the vertex buffer at model+0 has a byte width of 36 * 12 at
        // +8 and data starting with -1, and the index buffer at model+4 holds 35 at element 35.
        Assert.Equal(36, Module1.ModelGetIndexCount(model));
        int vertices = *(int*)model;
        Assert.Equal(36 * 12, *(int*)(vertices + 8));
        Assert.Equal(-1f, *(float*)(*(int*)(vertices + 24)));
        int indices = *(int*)((nint)model + 4);
        Assert.Equal(35, *(int*)(*(int*)(indices + 24) + 35 * 4));

        ID3D11DeviceContext* context = Module1.D3DGetDeviceContext(d3d);
        Module1.ModelRender(model, context);
        // ModelRender binds the vertex buffer at context+8 with a stride of 12, matching the 12
        // bytes per vertex above, and the index buffer at +20, with 42 and 4 at +24 and +28.
        Assert.Equal(vertices, *(int*)((nint)context + 8));
        Assert.Equal(12, *(int*)((nint)context + 12));
        Assert.Equal(indices, *(int*)((nint)context + 20));
        Assert.Equal(42, *(int*)((nint)context + 24));
        Assert.Equal(4, *(int*)((nint)context + 28));
    }

    [Fact]
    public void DepthShaderWritesTransposedMatricesDrawsAndShutsDown()
    {
        D3DClass* d3d = NewD3D();
        ID3D11Device* device = Module1.D3DGetDevice(d3d);
        ID3D11DeviceContext* context = Module1.D3DGetDeviceContext(d3d);
        DepthShaderClass* shader = Module1.DepthShaderConstruct((DepthShaderClass*)Module1.@new(16u));
        // Three 16-byte placeholder buffers fill shader offsets 0, 4 and 8; offset 12 keeps
        // whatever construction left there, and with it the render fails and context+48 stays 0.
        for (int offset = 0; offset < 12; offset += 4)
        {
            *(int*)((nint)shader + offset) = (int)NewBuffer(device, 16, 0, 0, 0);
        }
        D3DXMATRIX world, view, projection;
        // world[i] = i, view[i] = 100 + i and projection[i] = 200 + i, so each float shows which
        // matrix and index it came from.
        for (int i = 0; i < 16; i++)
        {
            ((float*)&world)[i] = i;
            ((float*)&view)[i] = 100 + i;
            ((float*)&projection)[i] = 200 + i;
        }
        Assert.False(Module1.DepthShaderRender(shader, context, 36, world, view, projection));
        Assert.Equal(0, *(int*)((nint)context + 48));

        // The 192 bytes hold three 4 by 4 float matrices; usage 2, bind 4 and CPU access 0x10000
        // are D3D11_USAGE_DYNAMIC, D3D11_BIND_CONSTANT_BUFFER and D3D11_CPU_ACCESS_WRITE.
        ID3D11Buffer* matrices = NewBuffer(device, 192, 2, 4, 0x10000);
        *(int*)((nint)shader + 12) = (int)matrices;
        Assert.True(Module1.DepthShaderRender(shader, context, 36, world, view, projection));
        // The matrices are written transposed: data[1] is world[4] = 4 and data[4] is world[1] =
        // 1; view starts at 16, so data[17] = 104; projection starts at 32, and data[46] is
        // projection[11] = 211.
        float* data = (float*)(*(int*)((nint)matrices + 24));
        Assert.Equal(4f, data[1]);
        Assert.Equal(1f, data[4]);
        Assert.Equal(100f + 4f, data[16 + 1]);
        Assert.Equal(200f + 11f, data[32 + 14]);
        // The matrix buffer goes to context+32, and the shader objects at 8, 0 and 4 go to +36,
        // +40 and +44; +48 becomes 1, and +52 holds the 36 indices passed in.
        Assert.Equal((int)matrices, *(int*)((nint)context + 32));
        Assert.Equal(*(int*)((nint)shader + 8), *(int*)((nint)context + 36));
        Assert.Equal(*(int*)shader, *(int*)((nint)context + 40));
        Assert.Equal(*(int*)((nint)shader + 4), *(int*)((nint)context + 44));
        Assert.Equal(1, *(int*)((nint)context + 48));
        Assert.Equal(36, *(int*)((nint)context + 52));

        // Shutdown zeroes all four shader pointers.
        Module1.DepthShaderShutdown(shader);
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { *(int*)shader, *(int*)((nint)shader + 4), *(int*)((nint)shader + 8), *(int*)((nint)shader + 12) });
    }

    [Fact]
    public void SystemShutdownReleasesEverythingOnce()
    {
        D3DClass* d3d = NewD3D();
        int backBuffer = 0;
        // Takes an extra back buffer reference held by the test, so the count at +4 can be checked
        // after shutdown.
        Module1.IDXGISwapChain_GetBuffer((IDXGISwapChain*)(*(int*)((nint)d3d + 136)), 0u, null, (void**)(&backBuffer));
        GraphicsClass* graphics = NewGraphics(d3d);
        ModelClass* model = Module1.ModelConstruct((ModelClass*)Module1.@new(32u));
        Assert.True(Module1.ModelInitialize(model, Module1.D3DGetDevice(d3d), Native.CString(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cube.txt"))));
        *(int*)((nint)graphics + 4) = (int)Module1.@new(4u);
        *(int*)((nint)graphics + 8) = (int)model;
        *(int*)((nint)graphics + 12) = (int)Module1.DepthShaderConstruct((DepthShaderClass*)Module1.@new(16u));
        // The graphics object holds a 4-byte object at 4, the model at 8 and a depth shader at 12;
        // the system gets a registered class name at 0, the input at 16 and the graphics at 20.
        SystemClass* system = Module1.SystemConstruct((SystemClass*)Module1.@new(28u));
        *(int*)system = (int)WideString("ViewerShutdown");
        Assert.NotEqual(0, RegisterClass("ViewerShutdown"));
        *(int*)((nint)system + 16) = (int)Native.Zeroed<InputClass>(292u);
        *(int*)((nint)system + 20) = (int)graphics;
        Module1.applicationHandle = system;

        // Shutdown zeroes the input and graphics pointers, clears applicationHandle and releases
        // the back buffer down to the test's own single reference.
        Module1.SystemShutdown(system);
        Assert.Equal(0, *(int*)((nint)system + 16));
        Assert.Equal(0, *(int*)((nint)system + 20));
        Assert.True(Module1.applicationHandle == null);
        Assert.Equal(1, *(int*)(backBuffer + 4));
        // A second shutdown releases nothing more, so the count stays at 1.
        Module1.SystemShutdown(system);
        Assert.Equal(1, *(int*)(backBuffer + 4));
        // Registering the same name again succeeds, so shutdown unregistered the window class.
        Assert.NotEqual(0, RegisterClass("ViewerShutdown"));
    }
}
