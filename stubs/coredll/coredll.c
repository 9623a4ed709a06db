/* Stand-in for Windows CE's coredll on this Linux/Mono host: only the functions the program calls.
   Windows are X11's; the message queue is this library's own; waveOut plays each buffer in real time
   on a thread of its own, with no sound device: the PCM it plays is appended to the file named by
   COREDLL_WAVE_OUT when that is set. Layouts follow the managed declarations in 001_javax.
   Linked with -z nodelete: Mono unloads it at exit while a waveOut thread may still run in it. */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef intptr_t (*WNDPROC)(void *hwnd, uint32_t msg, uintptr_t wp, intptr_t lp);
typedef struct { int32_t hwnd, message, wParam, lParam, time, x, y; } MSG32; /* Kernel.WMMessage */
typedef struct { void *hwnd; uint32_t message; uintptr_t wParam; intptr_t lParam; uint32_t time; } Msg;
enum { WM_QUIT = 0x12, WOM_OPEN = 0x3BB, WOM_CLOSE, WOM_DONE, QMAX = 10000, HWND_FIRST = 0x10000 };

static pthread_mutex_t mx = PTHREAD_MUTEX_INITIALIZER;
static Msg q[QMAX];
static int qn, quitting, quitcode;
static __thread Msg last;
static WNDPROC wndproc;
static uintptr_t nexthwnd = HWND_FIRST;

/* X11 windows: the top-level window is the first named one on each branch below the root. */
static int xerror(Display *d, XErrorEvent *e) { return 0; }

static Window find(Display *d, Window w, const char *cls, const char *title)
{
	Window r, p, *c = 0, hit = 0;
	unsigned n = 0;
	if (!XQueryTree(d, w, &r, &p, &c, &n))
		return 0;
	while (n-- && !hit) {
		Atom t;
		int f;
		unsigned long k, a;
		unsigned char *s = 0;
		XClassHint h = { 0, 0 };
		if (XGetWindowProperty(d, c[n], XInternAtom(d, "_NET_WM_NAME", False), 0, 1024, False,
				XInternAtom(d, "UTF8_STRING", False), &t, &f, &k, &a, &s) != Success || !s || f != 8) {
			if (s)
				XFree(s);
			s = 0;
			XFetchName(d, c[n], (char **)&s);
		}
		if (!s)
			hit = find(d, c[n], cls, title);
		else if ((!title || !strcmp((char *)s, title))
				&& (!cls || (XGetClassHint(d, c[n], &h) && h.res_class && !strcmp(h.res_class, cls))))
			hit = c[n];
		if (s)
			XFree(s);
		if (h.res_name)
			XFree(h.res_name);
		if (h.res_class)
			XFree(h.res_class);
	}
	if (c)
		XFree(c);
	return hit;
}

void *FindWindowW(const char *cls, const char *title)
{
	Display *d = XOpenDisplay(0);
	Window w;
	XErrorHandler old;
	if (!d)
		return 0;
	old = XSetErrorHandler(xerror);
	w = find(d, DefaultRootWindow(d), cls, title);
	XSync(d, False);
	XSetErrorHandler(old);
	XCloseDisplay(d);
	return (void *)(uintptr_t)w;
}

int SetForegroundWindow(void *hwnd)
{
	Display *d = XOpenDisplay(0);
	Window w = (Window)(uintptr_t)hwnd;
	XWindowAttributes a;
	XErrorHandler old;
	int ok;
	if (!d)
		return 0;
	old = XSetErrorHandler(xerror);
	if ((ok = XGetWindowAttributes(d, w, &a))) {
		XEvent e = { 0 };
		e.xclient.type = ClientMessage;
		e.xclient.window = w;
		e.xclient.message_type = XInternAtom(d, "_NET_ACTIVE_WINDOW", False);
		e.xclient.format = 32;
		e.xclient.data.l[0] = 1;
		XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &e);
		XRaiseWindow(d, w);
		if (a.map_state == IsViewable)
			XSetInputFocus(d, w, RevertToParent, CurrentTime);
	}
	XSync(d, False);
	XSetErrorHandler(old);
	XCloseDisplay(d);
	return ok;
}

void *LoadLibrary(const char *name) { return dlopen(name, RTLD_LAZY); }
int FreeLibrary(void *lib) { return lib && !dlclose(lib); }
int InvalidateRect(void *hwnd, void *rect, int erase) { return 1; }
void SystemIdleTimerReset(void) { }

/* The message queue: one for the process. */
static uint32_t ticks(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

static int put(void *hwnd, uint32_t msg, uintptr_t wp, intptr_t lp) /* mx held */
{
	if (qn == QMAX)
		return 0;
	q[qn++] = (Msg){ hwnd, msg, wp, lp, ticks() };
	return 1;
}

int PostMessageW(void *hwnd, uint32_t msg, uint32_t wp, uint32_t lp)
{
	int ok;
	pthread_mutex_lock(&mx);
	ok = put(hwnd, msg, wp, lp);
	pthread_mutex_unlock(&mx);
	return ok;
}

void PostQuitMessage(int32_t code)
{
	pthread_mutex_lock(&mx);
	quitting = 1;
	quitcode = code;
	pthread_mutex_unlock(&mx);
}

int PeekMessage(MSG32 *m, int32_t hwnd, uint32_t lo, uint32_t hi, uint32_t remove)
{
	int i, got = 1;
	pthread_mutex_lock(&mx);
	for (i = 0; i < qn && !((!hwnd || (int32_t)(intptr_t)q[i].hwnd == hwnd)
			&& ((!lo && !hi) || (q[i].message >= lo && q[i].message <= hi))); i++)
		;
	if (i < qn) {
		last = q[i];
		if (remove & 1)
			memmove(q + i, q + i + 1, (--qn - i) * sizeof *q);
	} else if (quitting && !hwnd) {
		last = (Msg){ 0, WM_QUIT, (uint32_t)quitcode, 0, ticks() };
		quitting &= !(remove & 1);
	} else
		got = 0;
	pthread_mutex_unlock(&mx);
	if (got)
		*m = (MSG32){ (int32_t)(intptr_t)last.hwnd, last.message, last.wParam, last.lParam, last.time, 0, 0 };
	return got;
}

/* MSG32 holds 32-bit fields: the full message is the copy PeekMessage kept, when it is that one. */
intptr_t DispatchMessage(const MSG32 *m)
{
	Msg x = last;
	WNDPROC p;
	uintptr_t end;
	if (m->hwnd != (int32_t)(intptr_t)x.hwnd || (uint32_t)m->message != x.message
			|| m->wParam != (int32_t)x.wParam || m->lParam != (int32_t)x.lParam)
		x = (Msg){ (void *)(uintptr_t)(uint32_t)m->hwnd, m->message, (uint32_t)m->wParam, (uint32_t)m->lParam };
	pthread_mutex_lock(&mx);
	p = wndproc;
	end = nexthwnd;
	pthread_mutex_unlock(&mx);
	if (!p || (uintptr_t)x.hwnd < HWND_FIRST || (uintptr_t)x.hwnd >= end)
		return 0;
	return p(x.hwnd, x.message, x.wParam, x.lParam);
}

/* Called by the Microsoft.WindowsCE.Forms stand-in: a new MessageWindow handle; DispatchMessage hands
   messages for it to proc. */
void *RegisterMessageWindow(WNDPROC proc)
{
	void *h;
	pthread_mutex_lock(&mx);
	wndproc = proc;
	h = (void *)nexthwnd++;
	pthread_mutex_unlock(&mx);
	return h;
}

/* ShellExecuteEx: there is no browser here; what it was asked to open goes to stderr. */
typedef struct {
	uint32_t cbSize, fMask;
	void *hwnd;
	const uint16_t *lpVerb, *lpFile, *lpParameters, *lpDirectory;
	int32_t nShow;
	void *hInstApp, *lpIDList, *lpClass, *hkeyClass;
	uint32_t dwHotKey;
	void *hIcon, *hProcess;
} SHELLEXECUTEINFO;

static void put16(const uint16_t *s) /* UTF-16 to UTF-8 */
{
	for (; s && *s; s++) {
		uint32_t c = *s, n, i;
		unsigned char b[4];
		if (c >> 10 == 0x36 && s[1] >> 10 == 0x37)
			c = 0x10000 + ((c & 0x3FF) << 10 | (*++s & 0x3FF));
		n = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
		for (i = n; --i; c >>= 6)
			b[i] = 0x80 | (c & 63);
		b[0] = n == 1 ? c : ((0xFF00 >> n) & 0xFF) | c;
		fwrite(b, 1, n, stderr);
	}
}

int ShellExecuteEx(SHELLEXECUTEINFO *e)
{
	if (!e || e->cbSize != sizeof *e)
		return 0;
	fputs("ShellExecuteEx: ", stderr);
	put16(e->lpVerb);
	fputc(' ', stderr);
	put16(e->lpFile);
	fputc('\n', stderr);
	return 1;
}

/* waveOut: one device, no sound hardware. */
typedef struct { uint16_t wFormatTag, nChannels; uint32_t nSamplesPerSec, nAvgBytesPerSec; uint16_t nBlockAlign, wBitsPerSample, cbSize; } WAVEFORMATEX;
/* WaveDevice.WAVEHDR: dwUser is 32-bit there, 48 bytes on 64-bit. lpNext links the device's queue. */
typedef struct WAVEHDR { char *lpData; uint32_t dwBufferLength, dwBytesRecorded, dwUser, dwFlags, dwLoops; struct WAVEHDR *lpNext; uint32_t reserved; } WAVEHDR;
typedef struct { uint16_t wMid, wPid; uint32_t vDriverVersion; uint16_t szPname[32]; uint32_t dwFormats; uint16_t wChannels, wReserved1; uint32_t dwSupport; } WAVEOUTCAPS;
typedef struct Dev {
	struct Dev *next;
	pthread_t th;
	pthread_cond_t cv;
	WAVEHDR *head, *tail;
	void *hwnd;
	char *path;
	uint32_t id, rate, chunk, pos, gen, vol;
	int paused, closing;
} Dev;
enum { WHDR_DONE = 1, WHDR_PREPARED = 2, WHDR_INQUEUE = 0x10, BADDEVICEID = 2, INVALHANDLE = 5, NOTSUPPORTED = 8, INVALPARAM = 11,
	WAVERR_BADFORMAT = 32, WAVERR_STILLPLAYING, WAVERR_UNPREPARED, CALLBACK_WINDOW = 0x10000, CALLBACK_TYPEMASK = 0x70000 };
#define WAVE_MAPPER 0xFFFFFFFFu
static Dev *devs;
static uint32_t lastid;

static Dev *dev(void *h) /* mx held; handles are 32-bit as on Windows CE, which WaveDevice assumes */
{
	Dev *d = devs;
	while (d && d->id != (uintptr_t)h)
		d = d->next;
	return d;
}

static void notify(Dev *d, uint32_t msg, void *hdr) /* mx held */
{
	if (d->hwnd)
		put(d->hwnd, msg, d->id, (intptr_t)hdr);
}

static void done(Dev *d) /* mx held: hands the first queued buffer back */
{
	WAVEHDR *h = d->head;
	if (!(d->head = h->lpNext))
		d->tail = 0;
	h->dwFlags = (h->dwFlags & ~WHDR_INQUEUE) | WHDR_DONE;
	d->pos = 0;
	notify(d, WOM_DONE, h);
}

/* Plays the queue in chunks of about 10 ms at the format's byte rate. */
static void *play(void *arg)
{
	Dev *d = arg;
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	pthread_mutex_lock(&mx);
	for (;;) {
		WAVEHDR *h;
		uint32_t g, c;
		uint64_t ns;
		while (!d->closing && (d->paused || !d->head)) {
			pthread_cond_wait(&d->cv, &mx);
			clock_gettime(CLOCK_MONOTONIC, &t);
		}
		if (d->closing)
			break;
		h = d->head;
		g = d->gen;
		c = h->dwBufferLength - d->pos < d->chunk ? h->dwBufferLength - d->pos : d->chunk;
		if (d->path) {
			FILE *o = fopen(d->path, "ab");
			if (o) {
				fwrite(h->lpData + d->pos, 1, c, o);
				fclose(o);
			}
		}
		pthread_mutex_unlock(&mx);
		ns = t.tv_nsec + (uint64_t)c * 1000000000 / d->rate;
		t.tv_sec += ns / 1000000000;
		t.tv_nsec = ns % 1000000000;
		clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &t, 0);
		pthread_mutex_lock(&mx);
		if (g == d->gen && (d->pos += c) >= h->dwBufferLength)
			done(d);
	}
	pthread_mutex_unlock(&mx);
	return 0;
}

uint32_t waveOutGetNumDevs(void) { return 1; }

uint32_t waveOutGetDevCaps(uint32_t id, WAVEOUTCAPS *c, uint32_t size)
{
	WAVEOUTCAPS w = { 1, 1, 0x100, { 'c', 'o', 'r', 'e', 'd', 'l', 'l', ' ', 'w', 'a', 'v', 'e' }, 0xFFF, 2, 0, 0x4 | 0x8 };
	Dev *d;
	pthread_mutex_lock(&mx);
	d = dev((void *)(uintptr_t)id);
	pthread_mutex_unlock(&mx);
	if (id && id != WAVE_MAPPER && !d)
		return BADDEVICEID;
	memcpy(c, &w, size < sizeof w ? size : sizeof w);
	return 0;
}

uint32_t waveOutOpen(void **ph, uint32_t id, const WAVEFORMATEX *f, void *cb, uint32_t inst, uint32_t flags)
{
	Dev *d;
	if (id && id != WAVE_MAPPER)
		return BADDEVICEID;
	if ((flags & CALLBACK_TYPEMASK) && (flags & CALLBACK_TYPEMASK) != CALLBACK_WINDOW)
		return NOTSUPPORTED;
	if (!f->nAvgBytesPerSec || !f->nBlockAlign)
		return WAVERR_BADFORMAT;
	d = calloc(1, sizeof *d);
	d->hwnd = flags & CALLBACK_WINDOW ? cb : 0;
	d->rate = f->nAvgBytesPerSec;
	d->chunk = (d->rate / 100 / f->nBlockAlign + 1) * f->nBlockAlign;
	d->vol = 0xFFFFFFFF;
	d->path = getenv("COREDLL_WAVE_OUT") ? strdup(getenv("COREDLL_WAVE_OUT")) : 0;
	pthread_cond_init(&d->cv, 0);
	pthread_mutex_lock(&mx);
	d->id = ++lastid;
	d->next = devs;
	devs = d;
	pthread_create(&d->th, 0, play, d);
	notify(d, WOM_OPEN, 0);
	pthread_mutex_unlock(&mx);
	*ph = (void *)(uintptr_t)d->id;
	return 0;
}

static uint32_t header(void *h, WAVEHDR *w, uint32_t size, Dev **d) /* mx held */
{
	return !(*d = dev(h)) ? INVALHANDLE : size < sizeof *w ? INVALPARAM : 0;
}

uint32_t waveOutPrepareHeader(void *h, WAVEHDR *w, uint32_t size)
{
	Dev *d;
	uint32_t r;
	pthread_mutex_lock(&mx);
	if (!(r = header(h, w, size, &d)))
		w->dwFlags |= WHDR_PREPARED;
	pthread_mutex_unlock(&mx);
	return r;
}

uint32_t waveOutUnprepareHeader(void *h, WAVEHDR *w, uint32_t size)
{
	Dev *d;
	uint32_t r;
	pthread_mutex_lock(&mx);
	if (!(r = header(h, w, size, &d)) && !(r = w->dwFlags & WHDR_INQUEUE ? WAVERR_STILLPLAYING : 0))
		w->dwFlags &= ~WHDR_PREPARED;
	pthread_mutex_unlock(&mx);
	return r;
}

uint32_t waveOutWrite(void *h, WAVEHDR *w, uint32_t size)
{
	Dev *d;
	uint32_t r;
	pthread_mutex_lock(&mx);
	if (!(r = header(h, w, size, &d)))
		r = !(w->dwFlags & WHDR_PREPARED) ? WAVERR_UNPREPARED : w->dwFlags & WHDR_INQUEUE ? WAVERR_STILLPLAYING : 0;
	if (!r) {
		w->dwFlags = (w->dwFlags & ~WHDR_DONE) | WHDR_INQUEUE;
		w->lpNext = 0;
		*(d->tail ? &d->tail->lpNext : &d->head) = w;
		d->tail = w;
		pthread_cond_signal(&d->cv);
	}
	pthread_mutex_unlock(&mx);
	return r;
}

/* Pause (op 0), restart (1), reset (2): reset hands back every queued buffer, pause stays as it is. */
static uint32_t control(void *h, int op)
{
	Dev *d;
	pthread_mutex_lock(&mx);
	if ((d = dev(h))) {
		if (op < 2)
			d->paused = !op;
		else {
			while (d->head)
				done(d);
			d->gen++;
		}
		pthread_cond_signal(&d->cv);
	}
	pthread_mutex_unlock(&mx);
	return d ? 0 : INVALHANDLE;
}

uint32_t waveOutPause(void *h) { return control(h, 0); }
uint32_t waveOutRestart(void *h) { return control(h, 1); }
uint32_t waveOutReset(void *h) { return control(h, 2); }

uint32_t waveOutGetVolume(void *h, uint32_t *v)
{
	Dev *d;
	pthread_mutex_lock(&mx);
	if ((d = dev(h)))
		*v = d->vol;
	pthread_mutex_unlock(&mx);
	return d ? 0 : INVALHANDLE;
}

uint32_t waveOutSetVolume(void *h, uint32_t v)
{
	Dev *d;
	pthread_mutex_lock(&mx);
	if ((d = dev(h)))
		d->vol = v;
	pthread_mutex_unlock(&mx);
	return d ? 0 : INVALHANDLE;
}

uint32_t waveOutClose(void *h)
{
	Dev *d, **p;
	uint32_t r;
	pthread_mutex_lock(&mx);
	if (!(r = !(d = dev(h)) ? INVALHANDLE : d->head ? WAVERR_STILLPLAYING : 0)) {
		for (p = &devs; *p != d; p = &(*p)->next)
			;
		*p = d->next;
		d->closing = 1;
		pthread_cond_signal(&d->cv);
	}
	pthread_mutex_unlock(&mx);
	if (r)
		return r;
	pthread_join(d->th, 0);
	pthread_mutex_lock(&mx);
	notify(d, WOM_CLOSE, 0);
	pthread_mutex_unlock(&mx);
	pthread_cond_destroy(&d->cv);
	free(d->path);
	free(d);
	return 0;
}
