/*
 * Stand-in for rb_client, ObraLor's native core: screen capture and encoding, video rendering,
 * input injection, the relay connection and the end-to-end encryption (a Rust library that isn't
 * in this repository). This is a plain C stand-in so that the app's own code runs on Linux: it
 * exports the uniffi (contract 29) C functions that the C# bindings under src/ call.
 * Hosts and viewers of one process meet without a network; the picture is synthetic; files are
 * copied for real. Callbacks come on this library's own threads, never inside the caller's call.
 * Build: gcc -shared -fPIC -O1 -pthread -o librb_client.so rb_client.c
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <ifaddrs.h>
#include <limits.h>
#include <net/if.h>
#include <netpacket/packet.h>
#include <pthread.h>
#include <stdatomic.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/random.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef struct { uint64_t capacity, len; uint8_t *data; } RB;
typedef struct { int8_t code; RB error_buf; } St;
typedef struct { int32_t len; const uint8_t *data; } ForeignBytes;

enum { INVALID_ARGUMENT = 1, NETWORK = 2 };  /* CoreError's variants */
enum { H264 = 2 };                           /* VideoCodec */

#define NO_SESSION "No hay ninguna sesión abierta"
#define LOST "Se ha perdido la conexión con el otro equipo"
#define VIEWER_LEFT "El otro equipo ha cerrado la sesión"

/* ------------------------------------------------------------ buffers, big-endian */

typedef struct { uint8_t *p; uint64_t n, cap; } W;

static void w_raw(W *w, const void *s, uint64_t n) {
    if (w->n + n > w->cap) w->p = realloc(w->p, w->cap = (w->n + n) * 2 + 16);
    if (n) memcpy(w->p + w->n, s, n);
    w->n += n;
}
static void w_u8(W *w, uint8_t v) { w_raw(w, &v, 1); }
static void w_u32(W *w, uint32_t v) { uint8_t b[4] = { v >> 24, v >> 16, v >> 8, v }; w_raw(w, b, 4); }
static void w_u64(W *w, uint64_t v) { w_u32(w, v >> 32); w_u32(w, (uint32_t)v); }
static void w_bytes(W *w, const void *s, uint32_t n) { w_u32(w, n); w_raw(w, s, n); }
static void w_str(W *w, const char *s) { w_bytes(w, s, strlen(s)); }

static RB rb(W *w) {
    if (!w->p) w->p = malloc(w->cap = 1);
    return (RB){ w->cap, w->n, w->p };
}
/* A top-level string: raw UTF-8. */
static RB rstr(const char *s) { W w = { 0 }; w_raw(&w, s, strlen(s)); return rb(&w); }
/* Option<String>. */
static RB ropt(const char *s) {
    W w = { 0 };
    w_u8(&w, s != NULL);
    if (s) w_str(&w, s);
    return rb(&w);
}
static RB rcopy(const W *from) { W w = { 0 }; w_raw(&w, from->p, from->n); return rb(&w); }

typedef struct { const uint8_t *p; uint64_t n, i; } R;

static uint64_t r_num(R *r, int k) {
    uint64_t v = 0;
    while (k--) v = v << 8 | (r->i < r->n ? r->p[r->i++] : 0);
    return v;
}
static const uint8_t *r_blob(R *r, uint32_t *len) {
    uint32_t n = r_num(r, 4);
    if (n > r->n - r->i) n = r->n - r->i;
    r->i += n;
    *len = n;
    return r->p + r->i - n;
}
static char *cstr(const uint8_t *p, uint64_t n) {
    char *s = malloc(n + 1);
    if (n) memcpy(s, p, n);
    s[n] = 0;
    return s;
}
static char *r_str(R *r) { uint32_t n; const uint8_t *p = r_blob(r, &n); return cstr(p, n); }
/* A top-level string argument, which this side owns. */
static char *take(RB b) { char *s = cstr(b.data, b.len); free(b.data); return s; }
/* Vec<String>. */
static char **take_strs(RB b, uint32_t *n) {
    R r = { b.data, b.len, 0 };
    *n = r_num(&r, 4);
    char **v = calloc(*n + 1, sizeof *v);
    for (uint32_t i = 0; i < *n; i++) v[i] = r_str(&r);
    free(b.data);
    return v;
}

static void fail(St *st, int variant, const char *message) {
    W w = { 0 };
    w_u32(&w, variant);
    w_str(&w, message);
    st->code = 1;
    st->error_buf = rb(&w);
}

RB ffi_rb_client_rustbuffer_alloc(uint64_t size, St *st) { return (RB){ size, size, calloc(1, size + 1) }; }
RB ffi_rb_client_rustbuffer_from_bytes(ForeignBytes b, St *st) {
    W w = { 0 };
    w_raw(&w, b.data, b.len);
    return rb(&w);
}
void ffi_rb_client_rustbuffer_free(RB b, St *st) { free(b.data); }

/* ------------------------------------------------------------ keys and tokens */

static uint64_t mix(uint64_t x) {
    x += 0x9E3779B97F4A7C15ull;
    x = (x ^ x >> 30) * 0xBF58476D1CE4E5B9ull;
    x = (x ^ x >> 27) * 0x94D049BB133111EBull;
    return x ^ x >> 31;
}

/* The public half of an identity secret: a fixed derivation of the stand-in's own. */
static void derive(const uint8_t *s, uint32_t n, uint8_t out[32]) {
    uint64_t h = n;
    for (uint32_t i = 0; i < n; i++) h = mix(h ^ s[i]);
    for (int i = 0; i < 32; i++) out[i] = (h = mix(h)) >> 56;
}

static int b64(int c) {
    return c >= 'A' && c <= 'Z' ? c - 'A' : c >= 'a' && c <= 'z' ? c - 'a' + 26 : c >= '0' && c <= '9' ? c - '0' + 52
         : c == '-' || c == '+' ? 62 : c == '_' || c == '/' ? 63 : -1;
}

/* The JSON claims of a "header.claims.signature" token (the signature isn't checked). */
static char *claims(const char *token) {
    const char *s = strchr(token, '.'), *e;
    if (!s) return NULL;
    e = strchr(++s, '.');
    if (!e) e = s + strlen(s);
    char *out = malloc(e - s + 1);
    size_t n = 0;
    uint32_t acc = 0;
    int bits = 0;
    for (; s < e; s++) {
        int v = b64(*s);
        if (v < 0) continue;
        acc = (acc << 6 | v) & 0xFFFFFF;
        if ((bits += 6) >= 8) out[n++] = acc >> (bits -= 8);
    }
    out[n] = 0;
    return out;
}

static char *utf8(char *o, unsigned u) {
    if (u < 0x80) *o++ = u;
    else if (u < 0x800) *o++ = 0xC0 | u >> 6, *o++ = 0x80 | (u & 0x3F);
    else if (u < 0x10000) *o++ = 0xE0 | u >> 12, *o++ = 0x80 | (u >> 6 & 0x3F), *o++ = 0x80 | (u & 0x3F);
    else *o++ = 0xF0 | u >> 18, *o++ = 0x80 | (u >> 12 & 0x3F), *o++ = 0x80 | (u >> 6 & 0x3F), *o++ = 0x80 | (u & 0x3F);
    return o;
}

static unsigned hex4(const char **q) {
    char h[5] = { 0 };
    strncpy(h, *q, 4);
    *q += strlen(h);
    return strtoul(h, NULL, 16);
}

/* A top-level member of a JSON object, as text (a string unescaped, anything else as written). */
static char *field(const char *json, const char *key) {
    char pat[32];
    snprintf(pat, sizeof pat, "\"%s\"", key);
    for (const char *p = json ? strstr(json, pat) : NULL; p; p = strstr(p + 1, pat)) {
        const char *q = p + strlen(pat) + strspn(p + strlen(pat), " \t\r\n");
        if (*q++ != ':') continue;
        q += strspn(q, " \t\r\n");
        if (*q != '"') return strndup(q, strcspn(q, ",} \t\r\n"));
        char *out = malloc(strlen(q) + 1), *o = out;
        for (q++; *q && *q != '"';) {
            if (*q != '\\') { *o++ = *q++; continue; }
            char c = *++q;
            if (c) q++;
            if (c != 'u') { *o++ = c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c == 'b' ? '\b' : c == 'f' ? '\f' : c; continue; }
            unsigned u = hex4(&q);
            if (u >= 0xD800 && u < 0xDC00 && q[0] == '\\' && q[1] == 'u') {
                q += 2;
                u = 0x10000 + ((u - 0xD800) << 10) + (hex4(&q) - 0xDC00);
            }
            o = utf8(o, u);
        }
        *o = 0;
        return out;
    }
    return NULL;
}

static char *token_field(const char *token, const char *key) {
    char *c = claims(token), *v = field(c, key);
    free(c);
    return v;
}

/* ------------------------------------------------------------ the callback interfaces */

typedef struct {
    void (*on_registered)(uint64_t, RB, void *, St *);
    void (*on_incoming)(uint64_t, RB, RB, int8_t, void *, St *);
    void (*on_viewer_connected)(uint64_t, RB, int8_t, RB, RB, void *, St *);
    void (*on_viewer_disconnected)(uint64_t, RB, RB, void *, St *);
    void (*on_keyframe_requested)(uint64_t, void *, St *);
    void (*on_error)(uint64_t, RB, void *, St *);
    void (*on_disconnected)(uint64_t, RB, void *, St *);
    void (*on_input)(uint64_t, RB, void *, St *);
    void (*on_clipboard)(uint64_t, RB, void *, St *);
    void (*on_select_display)(uint64_t, uint32_t, void *, St *);
    void (*can_change_resolution)(uint64_t, int8_t *, St *);
    void (*on_set_resolution)(uint64_t, uint32_t, uint32_t, void *, St *);
    void (*incoming_files_folder)(uint64_t, RB *, St *);
    void (*on_files_received)(uint64_t, RB, RB, void *, St *);
    void (*shared_files_root)(uint64_t, RB *, St *);
    void (*on_files_downloaded)(uint64_t, RB, void *, St *);
    void (*audio_allowed)(uint64_t, int8_t *, St *);
    void (*on_audio_sending)(uint64_t, int8_t, void *, St *);
    void (*free)(uint64_t);
} HostVT;

typedef struct {
    void (*on_status)(uint64_t, RB, void *, St *);
    void (*on_connected)(uint64_t, int8_t, RB, void *, St *);
    void (*on_frame)(uint64_t, RB, void *, St *);
    void (*on_rtt)(uint64_t, double, void *, St *);
    void (*on_closed)(uint64_t, RB, void *, St *);
    void (*on_displays)(uint64_t, RB, uint32_t, void *, St *);
    void (*on_control_allowed)(uint64_t, int8_t, void *, St *);
    void (*on_clipboard)(uint64_t, RB, void *, St *);
    void (*on_files_progress)(uint64_t, RB, uint32_t, uint32_t, uint64_t, uint64_t, void *, St *);
    void (*on_files_finished)(uint64_t, uint32_t, uint32_t, RB, void *, St *);
    void (*on_dir_listing)(uint64_t, uint32_t, RB, RB, RB, void *, St *);
    void (*on_download_progress)(uint64_t, RB, uint32_t, uint32_t, uint64_t, uint64_t, void *, St *);
    void (*on_download_finished)(uint64_t, uint32_t, uint32_t, RB, RB, void *, St *);
    void (*on_audio)(uint64_t, int8_t, RB, void *, St *);
    void (*free)(uint64_t);
} ViewerVT;

static HostVT hvt;
static ViewerVT vvt;

void uniffi_rb_client_fn_init_callback_vtable_hostdelegate(const HostVT *vt) { hvt = *vt; }
void uniffi_rb_client_fn_init_callback_vtable_viewerdelegate(const ViewerVT *vt) { vvt = *vt; }

/* ------------------------------------------------------------ objects */

/* Every object is counted: the bindings' reference (new, clone, free), each queued callback,
 * each thread at work. One lock, G, guards the counts and all shared state. */
enum { HOST, VIEWER, STREAMER, RENDERER, INJECTOR };
enum { IDLE, WAITING, CONNECTED, CLOSED };

typedef struct { int refs, kind; uint64_t cb; } Obj;
typedef struct Host Host;
typedef struct Viewer Viewer;

struct Host {
    Obj o;
    Host *next;          /* in the list of reachable hosts */
    int started, control;
    uint8_t pub[32];
    char *sid;           /* the session of the viewer that came */
    Viewer *viewer;      /* waiting or connected */
    W displays, sizes;   /* Vec<DisplayInfo>, Vec<Resolution> as the bindings wrote them */
};

struct Viewer {
    Obj o;
    Host *host;
    int state, lost, direct, audio_on, can_browse, can_audio, can_res, sending, fetching, stop_send, stop_fetch;
    char *root_name;
    W codecs;            /* Vec<VideoCodec> */
    uint32_t packets, reqs;
};

static pthread_mutex_t G = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t queued = PTHREAD_COND_INITIALIZER;
static Host *hosts;
static uint32_t disp_w = 1920, disp_h = 1080;

#define LOCK() pthread_mutex_lock(&G)
#define UNLOCK() pthread_mutex_unlock(&G)

static void *clone_obj(Obj *o) { LOCK(); o->refs++; UNLOCK(); return o; }
static void unref(Obj *o);
static void destroy(Obj *o);

/* The bindings clone an object's reference for each call of its methods, and the call consumes
 * it: given back at once, as the bindings hold their own for as long as the call lasts. */
static void consume(void *p) { unref(p); }

/* ------------------------------------------------------------ the callback queue */

enum {
    H_REGISTERED, H_INCOMING, H_CONNECTED, H_DISCONNECTED, H_KEYFRAME, H_ERROR, H_INPUT, H_CLIPBOARD,
    H_SELECT, H_SET_RESOLUTION, H_RECEIVED, H_DOWNLOADED, H_AUDIO,
    V_STATUS, V_CONNECTED, V_FRAME, V_CLOSED, V_DISPLAYS, V_CONTROL, V_CLIPBOARD, V_SENDING, V_SENT,
    V_BROWSE, V_FETCHING, V_FETCHED, V_AUDIO, DESTROY,
};

typedef struct Ev { struct Ev *next; Obj *o; int k; RB a, b, c; uint64_t n0, n1, n2, n3; } Ev;

static Ev *head, *tail;
static void *worker(void *unused);

/* Queues a callback for o (or, as DESTROY, its end), which the caller fills in before letting G go (G held). */
static Ev *post(Obj *o, int k) {
    static int running;
    Ev *e = calloc(1, sizeof *e);
    e->o = o;
    e->k = k;
    if (k != DESTROY) o->refs++;
    if (tail) tail->next = e; else head = e;
    tail = e;
    if (!running) {
        pthread_t t;
        running = pthread_create(&t, NULL, worker, NULL) == 0;
        pthread_detach(t);
    }
    pthread_cond_signal(&queued);
    return e;
}

static void pass(Obj *to, int k, RB a) {
    if (to) post(to, k)->a = a;
    else free(a.data);
}

/* G held: the other end, once connected. */
static Host *peer(Viewer *v) { return v->state == CONNECTED ? v->host : NULL; }
static Viewer *seer(Host *h) { return h->viewer && h->viewer->state == CONNECTED ? h->viewer : NULL; }

/* The connected host, counted, for calls outside G. */
static Host *grab(Viewer *v) {
    LOCK();
    Host *h = peer(v);
    if (h) h->o.refs++;
    UNLOCK();
    return h;
}

static int ask(Host *h, void (*f)(uint64_t, int8_t *, St *)) {
    int8_t r = 0;
    St st = { 0 };
    f(h->o.cb, &r, &st);
    return r;
}
static char *ask_str(Host *h, void (*f)(uint64_t, RB *, St *)) {
    RB r = { 0 };
    St st = { 0 };
    f(h->o.cb, &r, &st);
    return take(r);
}

/* Ends the link between a host and its viewer (G held); a NULL reason leaves that end untold. */
static void unlink_pair(Host *h, const char *viewer_reason, int lost, const char *host_reason) {
    Viewer *v = h->viewer;
    if (!v) return;
    h->viewer = NULL;
    v->host = NULL;
    v->state = CLOSED;
    v->lost = lost;
    if (viewer_reason) post(&v->o, V_CLOSED)->a = rstr(viewer_reason);
    if (host_reason) {
        if (v->audio_on) post(&h->o, H_AUDIO)->n0 = 0;
        Ev *e = post(&h->o, H_DISCONNECTED);
        e->a = rstr(h->sid);
        e->b = rstr(host_reason);
    }
    v->audio_on = 0;
}

static void connected(Viewer *v, Ev *e);
static void browse(Viewer *v, Ev *e);
static void audio(Viewer *v, int on);

static void deliver(Ev *e) {
    uint64_t cb = e->o->cb;
    St st = { 0 };
    switch (e->k) {
    case H_REGISTERED: hvt.on_registered(cb, e->a, NULL, &st); break;
    case H_INCOMING: hvt.on_incoming(cb, e->a, e->b, e->n0, NULL, &st); break;
    case H_CONNECTED: hvt.on_viewer_connected(cb, e->a, e->n0, e->b, e->c, NULL, &st); break;
    case H_DISCONNECTED: hvt.on_viewer_disconnected(cb, e->a, e->b, NULL, &st); break;
    case H_KEYFRAME: hvt.on_keyframe_requested(cb, NULL, &st); break;
    case H_ERROR: hvt.on_error(cb, e->a, NULL, &st); break;
    case H_INPUT: hvt.on_input(cb, e->a, NULL, &st); break;
    case H_CLIPBOARD: hvt.on_clipboard(cb, e->a, NULL, &st); break;
    case H_SELECT: hvt.on_select_display(cb, e->n0, NULL, &st); break;
    case H_SET_RESOLUTION:
        if (ask((Host *)e->o, hvt.can_change_resolution)) hvt.on_set_resolution(cb, e->n0, e->n1, NULL, &st);
        break;
    case H_RECEIVED: hvt.on_files_received(cb, e->a, e->b, NULL, &st); break;
    case H_DOWNLOADED: hvt.on_files_downloaded(cb, e->a, NULL, &st); break;
    case H_AUDIO: hvt.on_audio_sending(cb, e->n0, NULL, &st); break;
    case V_STATUS: vvt.on_status(cb, e->a, NULL, &st); break;
    case V_CONNECTED: connected((Viewer *)e->o, e); break;
    case V_FRAME: vvt.on_frame(cb, e->a, NULL, &st); break;
    case V_CLOSED: vvt.on_closed(cb, e->a, NULL, &st); break;
    case V_DISPLAYS: vvt.on_displays(cb, e->a, e->n0, NULL, &st); break;
    case V_CONTROL: vvt.on_control_allowed(cb, e->n0, NULL, &st); break;
    case V_CLIPBOARD: vvt.on_clipboard(cb, e->a, NULL, &st); break;
    case V_SENDING: vvt.on_files_progress(cb, e->a, e->n0, e->n1, e->n2, e->n3, NULL, &st); break;
    case V_SENT: vvt.on_files_finished(cb, e->n0, e->n1, e->a, NULL, &st); break;
    case V_BROWSE: browse((Viewer *)e->o, e); break;
    case V_FETCHING: vvt.on_download_progress(cb, e->a, e->n0, e->n1, e->n2, e->n3, NULL, &st); break;
    case V_FETCHED: vvt.on_download_finished(cb, e->n0, e->n1, e->a, e->b, NULL, &st); break;
    case V_AUDIO: audio((Viewer *)e->o, e->n0); break;
    }
}

/* One thread hands every callback over, in the order they were queued. */
static void *worker(void *unused) {
    for (;;) {
        LOCK();
        while (!head) pthread_cond_wait(&queued, &G);
        Ev *e = head;
        if (!(head = e->next)) tail = NULL;
        UNLOCK();
        if (e->k == DESTROY) destroy(e->o);
        else {
            deliver(e);
            unref(e->o);
        }
        free(e);
    }
    return NULL;
}

/* ------------------------------------------------------------ Host */

void *uniffi_rb_client_fn_constructor_host_new(uint64_t delegate, St *st) {
    Host *h = calloc(1, sizeof *h);
    h->o = (Obj){ 1, HOST, delegate };
    h->control = 1;
    w_u32(&h->sizes, 0);
    return h;
}
void *uniffi_rb_client_fn_clone_host(void *p, St *st) { return clone_obj(p); }
void uniffi_rb_client_fn_free_host(void *p, St *st) { unref(p); }

static void unregister(Host *h) {
    for (Host **p = &hosts; *p; p = &(*p)->next)
        if (*p == h) { *p = h->next; break; }
    h->started = 0;
}

void uniffi_rb_client_fn_method_host_start(void *p, RB server, RB device_token, RB secret, RB api_keys, RB issuer, St *st) {
    consume(p);
    Host *h = p;
    char *token = take(device_token), *rid = token_field(token, "rid");
    R r = { secret.data, secret.len, 0 };
    uint32_t n;
    const uint8_t *s = r_blob(&r, &n);
    LOCK();
    if (h->started) unregister(h);
    derive(s, n, h->pub);
    if (rid) {
        h->next = hosts;
        hosts = h;
        h->started = 1;
    }
    post(&h->o, rid ? H_REGISTERED : H_ERROR)->a = rstr(rid ? rid : "El token del dispositivo no es válido");
    UNLOCK();
    free(token);
    free(rid);
    free(server.data);
    free(secret.data);
    free(api_keys.data);
    free(issuer.data);
}

void uniffi_rb_client_fn_method_host_stop(void *p, St *st) {
    consume(p);
    Host *h = p;
    LOCK();
    unregister(h);
    unlink_pair(h, LOST, 1, "Este equipo ha dejado de estar disponible");
    UNLOCK();
}

void uniffi_rb_client_fn_method_host_accept(void *p, RB session_id, St *st) {
    consume(p);
    Host *h = p;
    char *sid = take(session_id), code[8];
    LOCK();
    Viewer *v = h->viewer;
    if (v && v->state == WAITING && !strcmp(sid, h->sid)) {
        uint64_t x = 0;
        for (const char *c = sid; *c; c++) x = mix(x ^ (uint8_t)*c);
        for (int i = 0; i < 32; i++) x = mix(x ^ h->pub[i]);
        snprintf(code, sizeof code, "%03u %03u", (unsigned)(x % 1000000 / 1000), (unsigned)(x % 1000));
        v->state = CONNECTED;
        Ev *e = post(&v->o, V_CONNECTED);
        e->a = rstr(code);
        e->n0 = v->direct;
        e = post(&h->o, H_CONNECTED);
        e->a = rstr(sid);
        e->n0 = v->direct;
        e->b = rstr(code);
        e->c = rcopy(&v->codecs);
    }
    UNLOCK();
    free(sid);
}

void uniffi_rb_client_fn_method_host_reject(void *p, RB session_id, RB reason, St *st) {
    consume(p);
    Host *h = p;
    char *sid = take(session_id), *why = take(reason);
    LOCK();
    if (h->viewer && h->viewer->state == WAITING && !strcmp(sid, h->sid)) unlink_pair(h, why, 0, NULL);
    UNLOCK();
    free(sid);
    free(why);
}

void uniffi_rb_client_fn_method_host_disconnect_viewer(void *p, RB reason, St *st) {
    consume(p);
    char *why = take(reason);
    LOCK();
    unlink_pair(p, why, 0, why);
    UNLOCK();
    free(why);
}

void uniffi_rb_client_fn_method_host_push_audio(void *p, RB samples, uint32_t rate, uint32_t channels, St *st) {
    consume(p);
    free(samples.data);
    LOCK();
    Viewer *v = seer(p);
    if (v && v->audio_on) v->packets++;
    UNLOCK();
}

void uniffi_rb_client_fn_method_host_send_clipboard(void *p, RB text, St *st) {
    consume(p);
    LOCK();
    pass((Obj *)seer(p), V_CLIPBOARD, text);
    UNLOCK();
}

/* Hands a VideoFrame to the connected viewer; false when there is none. */
static int send_frame(Host *h, RB frame) {
    LOCK();
    Viewer *v = seer(h);
    pass((Obj *)v, V_FRAME, frame);
    UNLOCK();
    return v != NULL;
}

void uniffi_rb_client_fn_method_host_set_control_allowed(void *p, int8_t allowed, St *st) {
    consume(p);
    Host *h = p;
    LOCK();
    h->control = allowed;
    if (seer(h)) post(&seer(h)->o, V_CONTROL)->n0 = allowed;
    UNLOCK();
}

void uniffi_rb_client_fn_method_host_set_displays(void *p, RB displays, uint32_t current, St *st) {
    consume(p);
    Host *h = p;
    LOCK();
    free(h->displays.p);
    h->displays = (W){ displays.data, displays.len, displays.capacity };
    if (seer(h)) {
        Ev *e = post(&seer(h)->o, V_DISPLAYS);
        e->a = rcopy(&h->displays);
        e->n0 = current;
    }
    UNLOCK();
}

void uniffi_rb_client_fn_method_host_set_resolutions(void *p, RB sizes, St *st) {
    consume(p);
    Host *h = p;
    LOCK();
    free(h->sizes.p);
    h->sizes = (W){ sizes.data, sizes.len, sizes.capacity };
    UNLOCK();
}

/* ------------------------------------------------------------ Viewer */

void *uniffi_rb_client_fn_constructor_viewer_new(uint64_t delegate, St *st) {
    Viewer *v = calloc(1, sizeof *v);
    v->o = (Obj){ 1, VIEWER, delegate };
    v->direct = 1;
    w_u32(&v->codecs, 1);
    w_u32(&v->codecs, H264);
    return v;
}
void *uniffi_rb_client_fn_clone_viewer(void *p, St *st) { return clone_obj(p); }
void uniffi_rb_client_fn_free_viewer(void *p, St *st) { unref(p); }

/* Reaches the host whose public key is host_key, which is told who comes. */
void uniffi_rb_client_fn_method_viewer_connect(void *p, RB server, RB session_token, RB host_key, St *st) {
    consume(p);
    Viewer *v = p;
    char *token = take(session_token), *sid = token_field(token, "sid"), *label = token_field(token, "label"),
         *mode = token_field(token, "mode");
    R r = { host_key.data, host_key.len, 0 };
    uint32_t n;
    const uint8_t *key = r_blob(&r, &n);
    Host *h;
    LOCK();
    if (!sid) fail(st, INVALID_ARGUMENT, "El token de la sesión no es válido");
    else if (v->state != IDLE) fail(st, INVALID_ARGUMENT, "Esta conexión ya se ha usado");
    else {
        for (h = hosts; h && (n != 32 || memcmp(h->pub, key, 32)); h = h->next) {}
        int unattended = mode && !strcmp(mode, "unattended");
        v->state = h && !h->viewer ? WAITING : CLOSED;
        if (!h || h->viewer) post(&v->o, V_CLOSED)->a = rstr(h ? "El otro equipo ya está en otra sesión" : "El otro equipo no está conectado");
        else {
            h->viewer = v;
            v->host = h;
            free(h->sid);
            h->sid = strdup(sid);
            post(&v->o, V_STATUS)->a = rstr(unattended ? "Conectando…" : "Esperando a que acepten la conexión…");
            Ev *e = post(&h->o, H_INCOMING);
            e->a = rstr(sid);
            e->b = rstr(label ? label : "");
            e->n0 = unattended;
        }
    }
    UNLOCK();
    free(token);
    free(sid);
    free(label);
    free(mode);
    free(server.data);
    free(host_key.data);
}

void uniffi_rb_client_fn_method_viewer_close(void *p, St *st) {
    consume(p);
    Viewer *v = p;
    LOCK();
    if (v->host) unlink_pair(v->host, "Sesión cerrada", 0, VIEWER_LEFT);
    UNLOCK();
}

int8_t uniffi_rb_client_fn_method_viewer_connection_lost(void *p, St *st) { consume(p); return ((Viewer *)p)->lost; }

RB uniffi_rb_client_fn_method_viewer_new_session_key(void *p, St *st) {
    consume(p);
    uint8_t k[32];
    W w = { 0 };
    getrandom(k, sizeof k, 0);
    w_bytes(&w, k, sizeof k);
    return rb(&w);
}

void uniffi_rb_client_fn_method_viewer_set_supported_codecs(void *p, RB codecs, St *st) {
    consume(p);
    Viewer *v = p;
    free(v->codecs.p);
    v->codecs = (W){ codecs.data, codecs.len, codecs.capacity };
}

/* Once accepted, the host's answers to what this viewer may do: asked here, on the worker. */
static void connected(Viewer *v, Ev *e) {
    St st = { 0 };
    Host *h = grab(v);
    if (!h) { free(e->a.data); return; }
    char *root = ask_str(h, hvt.shared_files_root), *base = strrchr(root, '/');
    int res = ask(h, hvt.can_change_resolution), sound = ask(h, hvt.audio_allowed);
    LOCK();
    free(v->root_name);
    v->root_name = strdup(base && base[1] ? base + 1 : root);
    v->can_browse = *root != 0;
    v->can_res = res;
    v->can_audio = sound;
    UNLOCK();
    vvt.on_connected(v->o.cb, e->n0, e->a, NULL, &st);
    free(root);
    unref(&h->o);
}

int8_t uniffi_rb_client_fn_method_viewer_can_browse(void *p, St *st) { consume(p); return ((Viewer *)p)->can_browse; }
int8_t uniffi_rb_client_fn_method_viewer_can_play_audio(void *p, St *st) { consume(p); return ((Viewer *)p)->can_audio; }
RB uniffi_rb_client_fn_method_viewer_browse_root_name(void *p, St *st) {
    consume(p);
    LOCK();
    RB r = rstr(((Viewer *)p)->root_name ? ((Viewer *)p)->root_name : "");
    UNLOCK();
    return r;
}

int8_t uniffi_rb_client_fn_method_viewer_can_set_resolution(void *p, St *st) {
    consume(p);
    LOCK();
    Host *h = peer(p);
    int r = h && ((Viewer *)p)->can_res && h->sizes.n > 4;
    UNLOCK();
    return r;
}

RB uniffi_rb_client_fn_method_viewer_remote_resolutions(void *p, St *st) {
    consume(p);
    W w = { 0 };
    LOCK();
    Host *h = peer(p);
    if (h) w_raw(&w, h->sizes.p, h->sizes.n);
    else w_u32(&w, 0);
    UNLOCK();
    return rb(&w);
}

void uniffi_rb_client_fn_method_viewer_set_resolution(void *p, uint32_t width, uint32_t height, St *st) {
    consume(p);
    LOCK();
    if (peer(p)) {
        Ev *e = post(&peer(p)->o, H_SET_RESOLUTION);
        e->n0 = width;
        e->n1 = height;
    }
    UNLOCK();
}

void uniffi_rb_client_fn_method_viewer_select_display(void *p, uint32_t id, St *st) {
    consume(p);
    Host *h;
    LOCK();
    if ((h = peer(p))) {
        post(&h->o, H_SELECT)->n0 = id;
        if (h->displays.n) {
            Ev *e = post(p, V_DISPLAYS);
            e->a = rcopy(&h->displays);
            e->n0 = id;
        }
    }
    UNLOCK();
}

void uniffi_rb_client_fn_method_viewer_request_keyframe(void *p, St *st) {
    consume(p);
    LOCK();
    if (peer(p)) post(&peer(p)->o, H_KEYFRAME);
    UNLOCK();
}

void uniffi_rb_client_fn_method_viewer_send_input(void *p, RB event, St *st) {
    consume(p);
    LOCK();
    Host *h = peer(p);
    pass(h && h->control ? &h->o : NULL, H_INPUT, event);
    UNLOCK();
}

void uniffi_rb_client_fn_method_viewer_send_clipboard(void *p, RB text, St *st) {
    consume(p);
    LOCK();
    pass((Obj *)peer(p), H_CLIPBOARD, text);
    UNLOCK();
}

void uniffi_rb_client_fn_method_viewer_set_audio(void *p, int8_t on, St *st) {
    consume(p);
    LOCK();
    post(p, V_AUDIO)->n0 = on;
    UNLOCK();
}

static void audio(Viewer *v, int on) {
    St st = { 0 };
    Host *h = grab(v);
    const char *err = !h ? NO_SESSION : on && !ask(h, hvt.audio_allowed) ? "El otro equipo no permite enviar su sonido" : NULL;
    if (!err) {
        LOCK();
        v->audio_on = on;
        UNLOCK();
        hvt.on_audio_sending(h->o.cb, on, NULL, &st);
    }
    vvt.on_audio(v->o.cb, err ? 0 : on, ropt(err), NULL, &st);
    if (h) unref(&h->o);
}

uint32_t uniffi_rb_client_fn_method_viewer_audio_packets_received(void *p, St *st) {
    consume(p);
    LOCK();
    uint32_t n = ((Viewer *)p)->packets;
    UNLOCK();
    return n;
}

/* ------------------------------------------------------------ files */

/* root/rel resolved into out, and true only if it stays inside root (links followed). */
static int inside(const char *root, const char *rel, char *out) {
    char base[PATH_MAX], path[PATH_MAX * 2];
    if (!realpath(root, base)) return 0;
    snprintf(path, sizeof path, "%s/%s", base, rel);
    size_t n = strlen(base);
    return realpath(path, out) && (n == 1 || (!strncmp(out, base, n) && (!out[n] || out[n] == '/')));
}

typedef struct { char *name; int dir; uint64_t size, modified; } Entry;

static int folders_first(const void *a, const void *b) {
    const Entry *x = a, *y = b;
    return x->dir != y->dir ? y->dir - x->dir : strcasecmp(x->name, y->name);
}

/* Writes Vec<RemoteEntry> of a folder under root, or says why not. */
static const char *list_dir(const char *root, const char *rel, W *w) {
    char dir[PATH_MAX], sub[PATH_MAX * 2], full[PATH_MAX];
    struct dirent *d;
    struct stat s;
    Entry *es = NULL;
    size_t n = 0;
    DIR *dp = inside(root, rel, dir) ? opendir(dir) : NULL;
    if (!dp) return "No se puede abrir esa carpeta";
    while ((d = readdir(dp))) {
        if (!strcmp(d->d_name, ".") || !strcmp(d->d_name, "..")) continue;
        snprintf(sub, sizeof sub, "%s/%s", rel, d->d_name);
        if (!inside(root, sub, full) || stat(full, &s) || !(S_ISDIR(s.st_mode) || S_ISREG(s.st_mode))) continue;
        es = realloc(es, (n + 1) * sizeof *es);
        es[n++] = (Entry){ strdup(d->d_name), S_ISDIR(s.st_mode), S_ISDIR(s.st_mode) ? 0 : s.st_size, s.st_mtime };
    }
    closedir(dp);
    if (n) qsort(es, n, sizeof *es, folders_first);
    w_u32(w, n);
    for (size_t i = 0; i < n; i++) {
        w_str(w, es[i].name);
        w_u8(w, es[i].dir);
        w_u64(w, es[i].size);
        w_u64(w, es[i].modified);
        free(es[i].name);
    }
    free(es);
    return NULL;
}

uint32_t uniffi_rb_client_fn_method_viewer_browse(void *p, RB path, St *st) {
    consume(p);
    LOCK();
    uint32_t req = ++((Viewer *)p)->reqs;
    Ev *e = post(p, V_BROWSE);
    e->a = path;
    e->n0 = req;
    UNLOCK();
    return req;
}

static void browse(Viewer *v, Ev *e) {
    St st = { 0 };
    W list = { 0 };
    char *path = cstr(e->a.data, e->a.len);
    Host *h = grab(v);
    char *root = h ? ask_str(h, hvt.shared_files_root) : NULL;
    const char *err = !h ? NO_SESSION : !*root ? "El otro equipo no comparte sus archivos" : list_dir(root, path, &list);
    if (err) w_u32(&list, 0);
    vvt.on_dir_listing(v->o.cb, e->n0, e->a, rb(&list), ropt(err), NULL, &st);
    free(path);
    free(root);
    if (h) unref(&h->o);
}

static int mkdirs(const char *path) {
    char t[PATH_MAX];
    snprintf(t, sizeof t, "%s", path);
    for (char *s = t + 1; *s; s++)
        if (*s == '/') { *s = 0; mkdir(t, 0755); *s = '/'; }
    return mkdir(t, 0755) && errno != EEXIST;
}

/* A new file in dir named name, or "name (1).ext" and so on when that is taken. */
static int create_unique(const char *dir, const char *name, char *path) {
    const char *dot = strrchr(name, '.');
    int stem = dot && dot != name ? (int)(dot - name) : (int)strlen(name);
    for (int k = 0; *name && k < 1000; k++) {
        if (k) snprintf(path, PATH_MAX, "%s/%.*s (%d)%s", dir, stem, name, k, name + stem);
        else snprintf(path, PATH_MAX, "%s/%s", dir, name);
        int fd = open(path, O_WRONLY | O_CREAT | O_EXCL, 0644);
        if (fd >= 0 || errno != EEXIST) return fd;
    }
    return -1;
}

/* One sending (viewer to host) or fetching (host's shared folder to viewer), on its own thread. */
typedef struct { Viewer *v; Host *h; int fetch; uint32_t n; char **paths, *folder; } Job;

static int going(Job *j) {
    LOCK();
    int ok = j->v->host == j->h && j->v->state == CONNECTED && !(j->fetch ? j->v->stop_fetch : j->v->stop_send);
    UNLOCK();
    return ok;
}

static void progress(Job *j, const char *name, uint32_t i, uint64_t done, uint64_t total) {
    LOCK();
    Ev *e = post(&j->v->o, j->fetch ? V_FETCHING : V_SENDING);
    e->a = rstr(name);
    e->n0 = i;
    e->n1 = j->n;
    e->n2 = done;
    e->n3 = total;
    UNLOCK();
}

/* 0 copied (its new name in *saved), 1 stopped, -1 failed. */
static int copy(Job *j, const char *src, const char *dir, const char *name, uint32_t i, char **saved) {
    enum { CHUNK = 1 << 18 };
    struct stat s;
    char dst[PATH_MAX];
    int in = open(src, O_RDONLY), out = -1, r = -1;
    if (in >= 0 && !fstat(in, &s) && S_ISREG(s.st_mode)) out = create_unique(dir, name, dst);
    if (out >= 0) {
        char *buf = malloc(CHUNK);
        uint64_t done = 0;
        progress(j, name, i, 0, s.st_size);
        for (;;) {
            ssize_t n;
            if (!going(j)) { r = 1; break; }
            if ((n = read(in, buf, CHUNK)) <= 0) { r = n < 0 ? -1 : 0; break; }
            if (write(out, buf, n) != n) { r = -1; break; }
            progress(j, name, i, done += n, s.st_size);
        }
        free(buf);
        close(out);
        if (r) unlink(dst);
        else *saved = strdup(strrchr(dst, '/') + 1);
    }
    if (in >= 0) close(in);
    return r;
}

static void free_job(Job *j) {
    for (uint32_t i = 0; i < j->n; i++) free(j->paths[i]);
    free(j->paths);
    free(j->folder);
    free(j);
}

static void *transfer(void *arg) {
    Job *j = arg;
    const char *err = NULL, *stopped = j->fetch ? "Descarga cancelada" : "Envío cancelado";
    uint32_t done = 0;
    W names = { 0 }, list = { 0 };
    char *root = ask_str(j->h, j->fetch ? hvt.shared_files_root : hvt.incoming_files_folder);
    const char *dest = j->fetch ? j->folder : root;
    if (!*root) err = j->fetch ? "El otro equipo no permite descargar sus archivos" : "El otro equipo no acepta archivos";
    else if (mkdirs(dest)) err = "No se puede crear la carpeta de destino";
    for (uint32_t i = 0; !err && i < j->n; i++) {
        char src[PATH_MAX], *saved = NULL, *p = j->paths[i], *name = strrchr(p, '/') ? strrchr(p, '/') + 1 : p;
        int r = j->fetch && !inside(root, p, src) ? -1 : copy(j, j->fetch ? src : p, dest, name, i, &saved);
        if (r == 1) err = stopped;
        if (r) continue;
        w_str(&names, j->fetch ? p : saved);
        done++;
        free(saved);
    }
    if (!err && done < j->n) err = j->fetch ? "No se han podido descargar todos los archivos" : "No se han podido enviar todos los archivos";
    w_u32(&list, done);
    w_raw(&list, names.p, names.n);
    LOCK();
    if (!done) free(list.p);
    else if (j->fetch) post(&j->h->o, H_DOWNLOADED)->a = rb(&list);
    else {
        Ev *e = post(&j->h->o, H_RECEIVED);
        e->a = rstr(dest);
        e->b = rb(&list);
    }
    Ev *e = post(&j->v->o, j->fetch ? V_FETCHED : V_SENT);
    e->n0 = done;
    e->n1 = j->n;
    if (j->fetch) e->b = ropt(err);
    e->a = j->fetch ? rstr(j->folder) : ropt(err);
    *(j->fetch ? &j->v->fetching : &j->v->sending) = 0;
    UNLOCK();
    free(names.p);
    free(root);
    unref(&j->v->o);
    unref(&j->h->o);
    free_job(j);
    return NULL;
}

static void start_job(Viewer *v, int fetch, RB paths, char *folder, St *st) {
    Job *j = calloc(1, sizeof *j);
    j->v = v;
    j->fetch = fetch;
    j->paths = take_strs(paths, &j->n);
    j->folder = folder;
    LOCK();
    int *busy = fetch ? &v->fetching : &v->sending;
    if (!peer(v)) fail(st, NETWORK, NO_SESSION);
    else if (*busy) fail(st, INVALID_ARGUMENT, fetch ? "Ya hay una descarga en curso" : "Ya se están enviando archivos");
    else {
        *busy = 1;
        *(fetch ? &v->stop_fetch : &v->stop_send) = 0;
        j->h = v->host;
        v->o.refs++;
        j->h->o.refs++;
    }
    UNLOCK();
    pthread_t t;
    if (!j->h) free_job(j);
    else if (!pthread_create(&t, NULL, transfer, j)) pthread_detach(t);
}

void uniffi_rb_client_fn_method_viewer_send_files(void *p, RB paths, St *st) { consume(p); start_job(p, 0, paths, NULL, st); }
void uniffi_rb_client_fn_method_viewer_download(void *p, RB paths, RB folder, St *st) { consume(p); start_job(p, 1, paths, take(folder), st); }

void uniffi_rb_client_fn_method_viewer_cancel_files(void *p, St *st) { consume(p); LOCK(); ((Viewer *)p)->stop_send = 1; UNLOCK(); }
void uniffi_rb_client_fn_method_viewer_cancel_download(void *p, St *st) { consume(p); LOCK(); ((Viewer *)p)->stop_fetch = 1; UNLOCK(); }

/* ------------------------------------------------------------ ScreenStreamer, VideoRenderer, InputInjector */

/* lock is held across a start and a stop, never by the stream thread itself. */
typedef struct { Obj o; Host *host; pthread_t thread; pthread_mutex_t lock; atomic_int running, keyframe; uint32_t fps; } Streamer;

void *uniffi_rb_client_fn_constructor_screenstreamer_new(St *st) {
    Streamer *s = calloc(1, sizeof *s);
    s->o = (Obj){ 1, STREAMER, 0 };
    pthread_mutex_init(&s->lock, NULL);
    return s;
}
void *uniffi_rb_client_fn_clone_screenstreamer(void *p, St *st) { return clone_obj(p); }
void uniffi_rb_client_fn_free_screenstreamer(void *p, St *st) { unref(p); }

static uint64_t now_us(void) {
    struct timespec t;
    clock_gettime(CLOCK_REALTIME, &t);
    return t.tv_sec * 1000000ull + t.tv_nsec / 1000;
}

/* H.264-shaped VideoFrames of the display's size: a keyframe first and whenever one is asked for. */
static void *stream(void *arg) {
    static const uint8_t sps[] = { 0x67, 0x42, 0xC0, 0x28 }, pps[] = { 0x68, 0xCE, 0x3C, 0x80 };
    Streamer *s = arg;
    for (uint64_t seq = 0; s->running; seq++) {
        int key = atomic_exchange(&s->keyframe, 0);
        uint8_t picture[] = { 0, 0, 0, 1, key ? 0x65 : 0x41, seq >> 8, seq, 0x80 };
        W w = { 0 };
        w_u64(&w, seq);
        w_u8(&w, key);
        w_u32(&w, H264);
        LOCK();
        w_u32(&w, disp_w);
        w_u32(&w, disp_h);
        UNLOCK();
        w_u32(&w, key ? 2 : 0);
        if (key) w_bytes(&w, sps, sizeof sps), w_bytes(&w, pps, sizeof pps);
        w_bytes(&w, picture, sizeof picture);
        w_u64(&w, now_us());
        send_frame(s->host, rb(&w));
        usleep(1000000 / s->fps);
    }
    return NULL;
}

static void stop_stream(Streamer *s) {
    if (!s->host) return;
    s->running = 0;
    pthread_join(s->thread, NULL);
    unref(&s->host->o);
    s->host = NULL;
}

void uniffi_rb_client_fn_method_screenstreamer_start(void *p, void *host, uint32_t display, uint32_t fps, uint32_t bitrate, St *st) {
    consume(p);
    Streamer *s = p;
    pthread_mutex_lock(&s->lock);
    stop_stream(s);
    s->host = host;  /* the reference the bindings cloned for this call */
    s->fps = fps ? fps : 30;
    s->running = s->keyframe = 1;
    pthread_create(&s->thread, NULL, stream, s);
    pthread_mutex_unlock(&s->lock);
}
void uniffi_rb_client_fn_method_screenstreamer_stop(void *p, St *st) {
    consume(p);
    Streamer *s = p;
    pthread_mutex_lock(&s->lock);
    stop_stream(s);
    pthread_mutex_unlock(&s->lock);
}
void uniffi_rb_client_fn_method_screenstreamer_request_keyframe(void *p, St *st) { consume(p); ((Streamer *)p)->keyframe = 1; }
void uniffi_rb_client_fn_method_screenstreamer_set_bitrate(void *p, uint32_t bitrate, St *st) { consume(p); }

typedef struct { Obj o; int showing; uint64_t last; } Renderer;

void *uniffi_rb_client_fn_constructor_videorenderer_new(St *st) {
    Renderer *r = calloc(1, sizeof *r);
    r->o = (Obj){ 1, RENDERER, 0 };
    return r;
}
void *uniffi_rb_client_fn_clone_videorenderer(void *p, St *st) { return clone_obj(p); }
void uniffi_rb_client_fn_free_videorenderer(void *p, St *st) { unref(p); }
void uniffi_rb_client_fn_method_videorenderer_attach(void *p, uint64_t panel, uint32_t width, uint32_t height, St *st) { consume(p); }
void uniffi_rb_client_fn_method_videorenderer_resize(void *p, uint32_t width, uint32_t height, St *st) { consume(p); }

/* A frame can be shown from a keyframe on, while none is missing in between. */
int8_t uniffi_rb_client_fn_method_videorenderer_render(void *p, RB frame, St *st) {
    consume(p);
    Renderer *x = p;
    R r = { frame.data, frame.len, 0 };
    uint64_t seq = r_num(&r, 8);
    int key = r_num(&r, 1), codec = r_num(&r, 4), width = r_num(&r, 4), height = r_num(&r, 4);
    free(frame.data);
    x->showing = key || (x->showing && seq == x->last + 1);
    x->last = seq;
    return x->showing && codec == H264 && width && height;
}

typedef struct { Obj o; } Injector;

void *uniffi_rb_client_fn_constructor_inputinjector_new(uint32_t display, St *st) {
    Injector *i = calloc(1, sizeof *i);
    i->o = (Obj){ 1, INJECTOR, 0 };
    return i;
}
void *uniffi_rb_client_fn_clone_inputinjector(void *p, St *st) { return clone_obj(p); }
void uniffi_rb_client_fn_free_inputinjector(void *p, St *st) { unref(p); }
/* There is no desktop here to press keys on. */
void uniffi_rb_client_fn_method_inputinjector_inject(void *p, RB event, St *st) { consume(p); free(event.data); }
void uniffi_rb_client_fn_method_inputinjector_set_display(void *p, uint32_t display, St *st) { consume(p); }

/* The last reference gone: the other end is told, and the object ends on the worker. */
static void unref(Obj *o) {
    LOCK();
    if (--o->refs == 0) {
        if (o->kind == HOST) {
            unregister((Host *)o);
            unlink_pair((Host *)o, LOST, 1, NULL);
        }
        if (o->kind == VIEWER && ((Viewer *)o)->host) unlink_pair(((Viewer *)o)->host, NULL, 0, VIEWER_LEFT);
        post(o, DESTROY);
    }
    UNLOCK();
}

static void destroy(Obj *o) {
    if (o->kind == HOST) {
        Host *h = (Host *)o;
        hvt.free(o->cb);
        free(h->sid);
        free(h->displays.p);
        free(h->sizes.p);
    } else if (o->kind == VIEWER) {
        vvt.free(o->cb);
        free(((Viewer *)o)->root_name);
        free(((Viewer *)o)->codecs.p);
    } else if (o->kind == STREAMER) {
        stop_stream((Streamer *)o);
        pthread_mutex_destroy(&((Streamer *)o)->lock);
    }
    free(o);
}

/* ------------------------------------------------------------ functions */

RB uniffi_rb_client_fn_func_generate_identity_key(St *st) {
    uint8_t secret[32], pub[32];
    W w = { 0 };
    getrandom(secret, sizeof secret, 0);
    derive(secret, sizeof secret, pub);
    w_bytes(&w, secret, sizeof secret);
    w_bytes(&w, pub, sizeof pub);
    return rb(&w);
}

RB uniffi_rb_client_fn_func_identity_public_key(RB secret, St *st) {
    R r = { secret.data, secret.len, 0 };
    uint32_t n;
    const uint8_t *s = r_blob(&r, &n);
    uint8_t pub[32];
    W w = { 0 };
    derive(s, n, pub);
    free(secret.data);
    if (n != 32) {
        fail(st, INVALID_ARGUMENT, "La clave debe tener 32 bytes");
        return (RB){ 0 };
    }
    w_bytes(&w, pub, sizeof pub);
    return rb(&w);
}

/* Windows set-1 scan codes to USB HID usages (keyboard page). */
uint16_t uniffi_rb_client_fn_func_hid_from_windows_scancode(uint16_t scan, int8_t extended, St *st) {
    static const uint8_t plain[0x59] = {
        [0x01] = 0x29, 0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x2D, 0x2E, 0x2A, 0x2B,
        0x14, 0x1A, 0x08, 0x15, 0x17, 0x1C, 0x18, 0x0C, 0x12, 0x13, 0x2F, 0x30, 0x28, 0xE0,
        0x04, 0x16, 0x07, 0x09, 0x0A, 0x0B, 0x0D, 0x0E, 0x0F, 0x33, 0x34, 0x35, 0xE1, 0x31,
        0x1D, 0x1B, 0x06, 0x19, 0x05, 0x11, 0x10, 0x36, 0x37, 0x38, 0xE5, 0x55, 0xE2, 0x2C, 0x39,
        0x3A, 0x3B, 0x3C, 0x3D, 0x3E, 0x3F, 0x40, 0x41, 0x42, 0x43, 0x48, 0x47,
        0x5F, 0x60, 0x61, 0x56, 0x5C, 0x5D, 0x5E, 0x57, 0x59, 0x5A, 0x5B, 0x62, 0x63,
        [0x56] = 0x64, 0x44, 0x45,
    };
    static const uint8_t ext[][2] = {
        { 0x1C, 0x58 }, { 0x1D, 0xE4 }, { 0x35, 0x54 }, { 0x37, 0x46 }, { 0x38, 0xE6 }, { 0x45, 0x53 }, { 0x46, 0x48 },
        { 0x47, 0x4A }, { 0x48, 0x52 }, { 0x49, 0x4B }, { 0x4B, 0x50 }, { 0x4D, 0x4F }, { 0x4F, 0x4D }, { 0x50, 0x51 },
        { 0x51, 0x4E }, { 0x52, 0x49 }, { 0x53, 0x4C }, { 0x5B, 0xE3 }, { 0x5C, 0xE7 }, { 0x5D, 0x65 },
    };
    if (!extended) return scan < sizeof plain ? plain[scan] : 0;
    for (size_t i = 0; i < sizeof ext / sizeof *ext; i++)
        if (ext[i][0] == scan) return ext[i][1];
    return 0;
}

/* The router's MAC: the default route's gateway, looked up in the ARP table. */
static char *gateway_mac(void) {
    char line[256], ip[16] = "", at[64], mac[64], *found = NULL;
    unsigned dest, gw;
    FILE *f = fopen("/proc/net/route", "r");
    while (f && fgets(line, sizeof line, f))
        if (sscanf(line, "%*s %x %x", &dest, &gw) == 2 && !dest && gw) {
            inet_ntop(AF_INET, &(struct in_addr){ gw }, ip, sizeof ip);
            break;
        }
    if (f) fclose(f);
    if (!*ip || !(f = fopen("/proc/net/arp", "r"))) return NULL;
    while (!found && fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %*s %*s %63s", at, mac) == 2 && !strcmp(at, ip) && strcmp(mac, "00:00:00:00:00:00")) found = strdup(mac);
    fclose(f);
    return found;
}

/* NetworkInfo: this machine's IPv4 adapters, and the router. */
RB uniffi_rb_client_fn_func_network_info(St *st) {
    struct ifaddrs *all = NULL, *a, *b;
    W cards = { 0 }, w = { 0 };
    uint32_t n = 0;
    getifaddrs(&all);
    for (a = all; a; a = a->ifa_next) {
        if (!a->ifa_addr || a->ifa_addr->sa_family != AF_INET || (a->ifa_flags & IFF_LOOPBACK)) continue;
        char mac[18] = "", ip[16], wireless[300];
        for (b = all; b; b = b->ifa_next) {
            struct sockaddr_ll *l = (struct sockaddr_ll *)b->ifa_addr;
            if (l && l->sll_family == AF_PACKET && l->sll_halen == 6 && !strcmp(a->ifa_name, b->ifa_name))
                snprintf(mac, sizeof mac, "%02x:%02x:%02x:%02x:%02x:%02x", l->sll_addr[0], l->sll_addr[1], l->sll_addr[2],
                         l->sll_addr[3], l->sll_addr[4], l->sll_addr[5]);
        }
        inet_ntop(AF_INET, &((struct sockaddr_in *)a->ifa_addr)->sin_addr, ip, sizeof ip);
        uint32_t mask = a->ifa_netmask ? ((struct sockaddr_in *)a->ifa_netmask)->sin_addr.s_addr : 0;
        snprintf(wireless, sizeof wireless, "/sys/class/net/%s/wireless", a->ifa_name);
        w_str(&cards, mac);
        w_str(&cards, ip);
        w_u8(&cards, __builtin_popcount(mask));
        w_u8(&cards, access(wireless, F_OK) != 0);
        n++;
    }
    if (all) freeifaddrs(all);
    char *router = gateway_mac();
    w_u32(&w, n);
    w_raw(&w, cards.p, cards.n);
    w_u8(&w, router != NULL);
    if (router) w_str(&w, router);
    free(router);
    free(cards.p);
    return rb(&w);
}

/* The wake order goes through the relay to the helpers the server chose: as many as its token says. */
uint32_t uniffi_rb_client_fn_func_wake(RB server, RB wake_token, St *st) {
    char *token = take(wake_token), *helpers = token_field(token, "helpers");
    uint32_t n = helpers ? strtoul(helpers, NULL, 10) : 0;
    if (!helpers) fail(st, INVALID_ARGUMENT, "La orden de encendido no es válida");
    free(server.data);
    free(token);
    free(helpers);
    return n;
}

/* This machine as Windows would show it: one display, whose resolution can be changed. */
static void display_info(W *w) {
    w_u32(w, 0);
    w_str(w, "DISPLAY1");
    w_u32(w, disp_w);
    w_u32(w, disp_h);
}

RB uniffi_rb_client_fn_func_windows_displays(St *st) {
    W w = { 0 };
    w_u32(&w, 1);
    LOCK();
    display_info(&w);
    UNLOCK();
    return rb(&w);
}

RB uniffi_rb_client_fn_func_windows_set_resolution(uint32_t display, uint32_t width, uint32_t height, St *st) {
    W w = { 0 };
    w_u8(&w, display == 0 && width && height);
    LOCK();
    if (display == 0 && width && height) {
        disp_w = width;
        disp_h = height;
        display_info(&w);
    }
    UNLOCK();
    return rb(&w);
}

void uniffi_rb_client_fn_func_windows_restore_resolution(uint32_t display, St *st) {
    LOCK();
    if (display == 0) disp_w = 1920, disp_h = 1080;
    UNLOCK();
}

int8_t uniffi_rb_client_fn_func_windows_make_primary(uint32_t display, St *st) {
    if (display != 0) fail(st, INVALID_ARGUMENT, "No existe esa pantalla");
    return display == 0;
}

RB uniffi_rb_client_fn_func_windows_input_desktop(St *st) { return ropt("Default"); }
RB uniffi_rb_client_fn_func_windows_virtual_display(St *st) { W w = { 0 }; w_u8(&w, 0); return rb(&w); }

/* ------------------------------------------------------------ the contract */

uint32_t ffi_rb_client_uniffi_contract_version(void) { return 29; }

#define CK(name, value) uint16_t uniffi_rb_client_checksum_##name(void) { return value; }
CK(func_core_version, 59297)
CK(func_generate_identity_key, 5953)
CK(func_hid_from_windows_scancode, 20437)
CK(func_identity_public_key, 27417)
CK(func_network_info, 50867)
CK(func_wake, 39005)
CK(func_windows_displays, 24187)
CK(func_windows_input_desktop, 64829)
CK(func_windows_make_primary, 21682)
CK(func_windows_restore_resolution, 48165)
CK(func_windows_set_resolution, 64993)
CK(func_windows_virtual_display, 11843)
CK(method_host_accept, 54982)
CK(method_host_disconnect_viewer, 39700)
CK(method_host_has_viewer, 29031)
CK(method_host_push_audio, 41320)
CK(method_host_reject, 46206)
CK(method_host_send_clipboard, 35764)
CK(method_host_send_frame, 18516)
CK(method_host_set_control_allowed, 21237)
CK(method_host_set_displays, 22674)
CK(method_host_set_resolutions, 18308)
CK(method_host_start, 46750)
CK(method_host_stop, 441)
CK(method_hostdelegate_on_registered, 50529)
CK(method_hostdelegate_on_incoming, 25106)
CK(method_hostdelegate_on_viewer_connected, 3619)
CK(method_hostdelegate_on_viewer_disconnected, 59347)
CK(method_hostdelegate_on_keyframe_requested, 48639)
CK(method_hostdelegate_on_error, 16056)
CK(method_hostdelegate_on_disconnected, 2321)
CK(method_hostdelegate_on_input, 1693)
CK(method_hostdelegate_on_clipboard, 59451)
CK(method_hostdelegate_on_select_display, 25359)
CK(method_hostdelegate_can_change_resolution, 39757)
CK(method_hostdelegate_on_set_resolution, 5514)
CK(method_hostdelegate_incoming_files_folder, 10697)
CK(method_hostdelegate_on_files_received, 959)
CK(method_hostdelegate_shared_files_root, 16598)
CK(method_hostdelegate_on_files_downloaded, 29646)
CK(method_hostdelegate_audio_allowed, 49620)
CK(method_hostdelegate_on_audio_sending, 29088)
CK(method_inputinjector_inject, 65529)
CK(method_inputinjector_set_display, 37301)
CK(method_screenstreamer_is_hardware, 30385)
CK(method_screenstreamer_last_error, 57722)
CK(method_screenstreamer_request_keyframe, 10476)
CK(method_screenstreamer_set_bitrate, 52597)
CK(method_screenstreamer_start, 57895)
CK(method_screenstreamer_stop, 34413)
CK(method_videorenderer_attach, 17324)
CK(method_videorenderer_render, 36319)
CK(method_videorenderer_resize, 22254)
CK(method_viewer_audio_packets_received, 17755)
CK(method_viewer_browse, 52538)
CK(method_viewer_browse_root_name, 31815)
CK(method_viewer_can_browse, 3066)
CK(method_viewer_can_play_audio, 17257)
CK(method_viewer_can_set_resolution, 56790)
CK(method_viewer_cancel_download, 63786)
CK(method_viewer_cancel_files, 7357)
CK(method_viewer_close, 27358)
CK(method_viewer_connect, 20942)
CK(method_viewer_connection_lost, 22088)
CK(method_viewer_download, 19949)
CK(method_viewer_new_session_key, 7585)
CK(method_viewer_remote_resolutions, 60180)
CK(method_viewer_request_keyframe, 20754)
CK(method_viewer_select_display, 62335)
CK(method_viewer_send_clipboard, 43960)
CK(method_viewer_send_files, 13922)
CK(method_viewer_send_input, 11656)
CK(method_viewer_set_audio, 9895)
CK(method_viewer_set_force_relay, 48266)
CK(method_viewer_set_resolution, 51085)
CK(method_viewer_set_supported_codecs, 40876)
CK(method_viewerdelegate_on_status, 29589)
CK(method_viewerdelegate_on_connected, 33895)
CK(method_viewerdelegate_on_frame, 29758)
CK(method_viewerdelegate_on_rtt, 51989)
CK(method_viewerdelegate_on_closed, 32889)
CK(method_viewerdelegate_on_displays, 17215)
CK(method_viewerdelegate_on_control_allowed, 27778)
CK(method_viewerdelegate_on_clipboard, 58114)
CK(method_viewerdelegate_on_files_progress, 29124)
CK(method_viewerdelegate_on_files_finished, 31112)
CK(method_viewerdelegate_on_dir_listing, 40818)
CK(method_viewerdelegate_on_download_progress, 17539)
CK(method_viewerdelegate_on_download_finished, 998)
CK(method_viewerdelegate_on_audio, 13377)
CK(constructor_host_new, 376)
CK(constructor_inputinjector_new, 32922)
CK(constructor_screenstreamer_new, 19336)
CK(constructor_videorenderer_new, 20475)
CK(constructor_viewer_new, 12933)
