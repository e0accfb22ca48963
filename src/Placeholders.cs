using System;

// Placeholders until their issues fill them.
internal partial class Module1
{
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
