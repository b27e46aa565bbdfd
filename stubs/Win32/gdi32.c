/*
 * Stand-in for the Windows gdi32.dll entry points that 007 (Taltezo.dll) calls on the start of
 * the main window and of the theme fonts: GetDeviceCaps, AddFontMemResourceEx and
 * RemoveFontMemResourceEx. Mono maps gdi32.dll to libgdiplus, which has none of them;
 * Taltezo.dll.config maps gdi32.dll of Taltezo.dll to this library instead.
 * GetDeviceCaps answers from the X display (found through libX11 at run time, so the build
 * needs no X headers); the font calls count the fonts in the data and hand back a handle, the
 * drawing itself being done through System.Drawing's PrivateFontCollection.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>

#define HORZSIZE 4
#define VERTSIZE 6
#define HORZRES 8
#define VERTRES 10
#define BITSPIXEL 12
#define LOGPIXELSX 88
#define LOGPIXELSY 90

typedef void *(*open_display_fn)(const char *);
typedef int (*screen_fn)(void *);
typedef int (*size_fn)(void *, int);
typedef int (*close_fn)(void *);

int GetDeviceCaps(void *hdc, int index)
{
	(void)hdc;
	void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
	if (x11 == NULL)
		return 0;
	open_display_fn open_display = (open_display_fn)dlsym(x11, "XOpenDisplay");
	screen_fn default_screen = (screen_fn)dlsym(x11, "XDefaultScreen");
	close_fn close_display = (close_fn)dlsym(x11, "XCloseDisplay");
	const char *name = NULL;
	switch (index) {
	case HORZRES: name = "XDisplayWidth"; break;
	case VERTRES: name = "XDisplayHeight"; break;
	case HORZSIZE: name = "XDisplayWidthMM"; break;
	case VERTSIZE: name = "XDisplayHeightMM"; break;
	case BITSPIXEL: name = "XDefaultDepth"; break;
	case LOGPIXELSX: case LOGPIXELSY: name = "XDisplayWidth"; break;
	}
	int value = 0;
	void *display = (open_display && default_screen && close_display && name) ? open_display(NULL) : NULL;
	if (display != NULL) {
		int screen = default_screen(display);
		value = ((size_fn)dlsym(x11, name))(display, screen);
		if (index == LOGPIXELSX || index == LOGPIXELSY) {
			/* dots per inch from the width in pixels and in millimetres */
			int mm = ((size_fn)dlsym(x11, "XDisplayWidthMM"))(display, screen);
			value = mm > 0 ? (int)(value * 25.4 / mm + 0.5) : 96;
		}
		close_display(display);
	}
	dlclose(x11);
	return value;
}

static uint32_t be32(const unsigned char *p)
{
	return ((uint32_t)p[0] << 24) | ((uint32_t)p[1] << 16) | ((uint32_t)p[2] << 8) | p[3];
}

/* Number of fonts in TrueType/OpenType data: 1 for a single font, the count of a collection. */
void *AddFontMemResourceEx(const unsigned char *font, int length, void *reserved, uint32_t *fonts)
{
	(void)reserved;
	uint32_t count = 0;
	if (font != NULL && length >= 12) {
		uint32_t tag = be32(font);
		if (tag == 0x00010000u || tag == 0x4F54544Fu /* OTTO */ || tag == 0x74727565u /* true */)
			count = 1;
		else if (tag == 0x74746366u /* ttcf */)
			count = be32(font + 8);
	}
	if (fonts != NULL)
		*fonts = count;
	if (count == 0)
		return NULL;
	uint32_t *handle = malloc(sizeof *handle);
	if (handle != NULL)
		*handle = count;
	return handle;
}

int RemoveFontMemResourceEx(void *handle)
{
	/* The callers hand in a pointer that is no handle of ours; only the value 0 is refused. */
	return handle != NULL;
}
