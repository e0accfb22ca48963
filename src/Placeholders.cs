using System;

// Placeholders until their issues fill them.
internal partial class Module1
{
    internal static unsafe std.am* sh(std.am* t, sbyte* _Ptr, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.am* sh(std.am* t, std.am* _Right, uint _Roff, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.am* rn(std.am* t, uint _Count, sbyte _Ch) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe int vt(std.am* t, uint _Off, uint _N0, sbyte* _Ptr, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe uint ws(std.am* t, sbyte* _Ptr, uint _Off, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe uint wt(std.am* t, sbyte* _Ptr, uint _Off, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe void tg(std.cb* t, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe void wz(std.ct* t, uint _Count) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe void tp(std.cz* t) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cz* ur(std.cz* t, std.am* _Val1, std.am* _Val2) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cz* xg(std.cz* t, std.cz* _Right) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cv* xf(std.cv* t, std.cv* _Right) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cv* up(std.cv* _First, std.cv* _Last, std.cv* _Dest, std.cx* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cv* xh(std.cw _First, std.cw _Last, std.cv* _Dest, std.cx* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.cv* xi(std.cv* _First, std.cv* _Last, std.cv* _Dest, std.cx* _Al, uint _Unused, std._Nonscalar_ptr_iterator_tag tag) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe std.ct* ui(std.ct* t, std.ct* _Right) {
        throw new NotImplementedException("the C++ library containers (issue 4)");
    }

    internal static unsafe bool rt(std.ch* t) {
        throw new NotImplementedException("the streams and facets (issue 5)");
    }

    internal static unsafe std.ao* sf(std.locale* _Loc) {
        throw new NotImplementedException("the streams and facets (issue 5)");
    }

    internal static unsafe void vi(std.dc* t) {
        throw new NotImplementedException("the streams and facets (issue 5)");
    }

    internal static unsafe void zp(std._Fac_node* t) {
        throw new NotImplementedException("the streams and facets (issue 5)");
    }

    internal static unsafe int wf(SystemClass* t, HWND__* hwnd, uint umsg, uint wparam, int lparam) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe bool qc(D3DClass* t, ViewerClass* viewer, uint mode) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe void px(D3DClass* t) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static void ps() {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static void pq() {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe bool vb(ModelClass* t, sbyte* filename) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe bool va(ModelClass* t, ID3D11Device* device) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe void ve(ModelClass* t, ID3D11DeviceContext* deviceContext) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe void ux(ModelClass* t) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe bool qu(DepthShaderClass* t, ID3D11DeviceContext* deviceContext, D3DXMATRIX worldMatrix, D3DXMATRIX viewMatrix, D3DXMATRIX projectionMatrix) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe void qv(DepthShaderClass* t, ID3D11DeviceContext* deviceContext, int indexCount) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

    internal static unsafe void qr(DepthShaderClass* t) {
        throw new NotImplementedException("the window and render chain (issue 6)");
    }

}
