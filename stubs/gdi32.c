/*
 * Stand-in for gdi32's DeleteObject, for machines without Windows. Mono loads it as libgdi32.so
 * (Veltetec.oComponent.dll.config maps gdi32.dll to it; Mono's own map points gdi32 at libgdiplus,
 * which has no DeleteObject). Thumbnail releases the HBITMAP of a Bitmap.GetHbitmap with it; under
 * Mono that handle is a libgdiplus bitmap, which GdipDisposeImage frees.
 */
extern int GdipDisposeImage(void *image);

int DeleteObject(void *hObject)
{
    return hObject != 0 && GdipDisposeImage(hObject) == 0;
}
