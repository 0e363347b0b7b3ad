/*
 * talrinix_stub.c -- stand-in for the Talrinix native library.
 *
 * Written for this project. The real library (TalrinixRevit2018Lib2.2.0.1352.dll /
 * TalrinixLib.dll) cannot be had; this file implements the 197 functions that
 * TalrinixLibInterface.cs declares, working only from what the C# callers send and expect.
 * It does not reproduce the real library's behaviour or its file formats. It records what an
 * export sends and writes it as a readable text file, reads that same text back as an
 * "import" (plus operation and issue records), keeps the sticky settings in a small text file,
 * prints progress, and reads the viewer selection from a file.
 *
 * Build:  gcc -shared -fPIC -O2 -o libTalrinixLib.so talrinix_stub.c
 *         (the build also copies it as libTalrinixRevit2018Lib2.2.0.1352.so; Mono looks for
 *         lib<name>.so beside the assembly). Plain C11, no libraries beyond libc.
 *
 * Calling rules (x86-64, as Mono marshals the declarations): strings are UTF-16LE uint16_t
 * (not wchar_t), and NULL is read as ""; C# bool = int32; byte enums = uint8_t; eUnitType =
 * int16_t; kUniqueId = 24-byte struct returned by value; VECTOR3D {x,y,z}, VECTOR4D {x,y,z,w},
 * VECTOR3DC {x,y,z, int32 color} (32 bytes). Returned strings belong to the library, are never
 * NULL and stay valid until at least the next call; imported strings and the out-pointer
 * buffers of the import getters stay valid until VLIBEndImport.
 *
 * ===================================== README section =====================================
 *
 * Files. Everything lives in the folder named by $TALRINIX_STUB_DIR, which is read at each
 * use, defaults to /tmp/talrinix, and is created when missing:
 *   settings.txt            the sticky settings (VLIBStickySettings*)
 *   <Project>.talrinix.txt  written by VLIBEndAPIExport. <Project> is the name given to
 *                           VLIBBeginAPIExport without its extension, or "Untitled". The full
 *                           path is printed as "Talrinix: exported scene written to <path>".
 *   selection.txt           the viewer's selection for selection reflection: decimal Revit
 *                           element ids separated by white space. VLIBGetSelectionReflection
 *                           returns them only when the content changed since its last answer.
 *   cancel                  while this file exists, VLIBSetProgress returns false (cancel).
 * VLIBBeginImport(path) opens path as given; when that fails and path is relative, it tries
 * $TALRINIX_STUB_DIR/<path>.
 *
 * Sticky settings (settings.txt). One "profile=<current>" line, then one "[<profile>]"
 * section per profile with one "<eRegistryVariable member>=<value>" line per variable:
 *     profile=Default
 *     [Default]
 *     IncludeHidden=0
 *     ExportViewName=
 *     ...
 * Booleans are 0/1 (true/yes/on also read as 1), numbers are plain decimal, text is written
 * with \\ and \n escaped. "name=value" lines before the first section belong to the current
 * profile. A missing variable has its default. Every Set and every profile change rewrites
 * the file at once; every Get reads the file again, so other processes see the changes. The
 * store works without VLIBInitialize and after VLIBShutdown. Defaults: OriginalGeometry,
 * PointCloudsExportAll, ConsiderSurveyPointAndTrueNorth, ExportInstanceParameters,
 * ExportFamilyParameters, IncludeParameters and IncludeGeometry are 1;
 * ExportCacheSize_Processing and ExportCacheSize_FileWrite 10000; RevitThreadCount 2;
 * PointCloudsMaximumPointCount 5000000; PointCloudsPointAverageDistance 0.2; the text
 * variables ""; everything else 0. Profile "Default" always exists.
 * VLIBStickySettingsSelectProfile creates a missing profile (with defaults) and selects it;
 * VLIBStickySettingsSetCurrentProfileName renames the current profile, except that "Default"
 * is never renamed: the call then copies it under the new name and selects the copy.
 * ExcludedComponentTypes is a list of eComponentType numbers or names separated by commas or
 * spaces; VLIBStickySettingsSetIncludedComponents(n, types) stores every type that is not in
 * the n listed type numbers. VLIBStickySettingsRead and ...Save just read and write the file.
 *
 * Text format (export output = import input). Line oriented, UTF-8. Each line is a keyword
 * followed by tokens separated by blanks. A token is a bare word, a "quoted string" (escapes
 * \" \\ \n \r \t), or key=value where value is a bare word or a quoted string. Vectors are
 * x,y,z without blanks. Lines that start with '#' and blank lines are comments. Leading
 * indentation has no meaning. Enum values are written by their C# member name (an unknown
 * value as its number); on reading, a member name (any case) or a number is accepted. Numbers
 * are written with 12 significant digits, lengths in the feet the add-in sends. Export file:
 *
 *   # Talrinix stand-in export, written by talrinix_stub.c (not by Talrinix)
 *   talrinix-export version=1
 *   project name="Tower.rvt" launch_program=1
 *   options author="" organization="" ... status=""        (the VLIBSetOptions strings)
 *   units distance=Feet force=Newtons ... pressure=Pascals   (eUnitType names)
 *   decimals distance=2 ... pressure=2
 *   settings revit_threads=2 detect_circle_sections=0 low_memory_mode=0 auto_compact=0
 *   counts components=N views=N meshes=N triangles=N scenes=N documents=N ... families=N
 *   count kind=Wall n=N                 (one line per object kind used)
 *   count type=StructuralWall n=N       (one line per eComponentType used)
 *   scene id=1 name="Tower.rvt" revit_uid="..." survey=x,y,z base=x,y,z angle=0
 *   document id=5 name="Tower.rvt" source=Revit2016 uid="..."
 *   workset id=6 name="..." uid="..."
 *   level id=4 name="Level 1" elevation=0 uid="..." scene=1 document_uid="..."
 *   system id=2 name="..." kind=Mechanical|Plumbing|Electrical type=SupplyAir uid="..." ...
 *   material id=3 name="Concrete" type=Concrete rgba=192,192,192,255 uid="..."
 *     mechanical ... / strength ... / concrete ... / wood ... / thermal ...
 *   parameter id=7 name="Length" group="Dimensions" unit=Feet
 *   loadcase id=8 name="Dead" category="Dead Loads" uid="..."
 *   loadcombination id=9 name="ULS" formula="1.4*Dead" uid="..."
 *   container id=10 name="plan.dwg" ... type=CADFile uid="..." revit_id=123
 *   family id=11 name="M_Door"
 *     param "Width" = 3 Feet group="Dimensions" id=7
 *   end
 *   component id=12 kind=Wall type=StructuralWall     (one block per exported object)
 *     name "Basic Wall" description="" mark="W1" comments=""
 *     geometry_name "Generic - 200mm"
 *     uid "6f1c0b6e-8d2a-4c57-9c7e-2b1f3a4d5e6f-00031a2b"
 *     revit_id 203307
 *     scene "Tower.rvt" id=1   /  document "..." id=5  /  workset "..." id=6
 *     levels bottom="Level 1" top="Level 2"
 *     core_material "Concrete" id=3  /  surface_material "..." id=3  /  family "..." id=11
 *     container "..." id=10  /  systems "Supply Air 1" "Supply Air 2"
 *     transform x_axis=1,0,0 y_axis=0,1,0 z_axis=0,0,1 origin=0,0,0 scale=1 mirror_x=0 ...
 *     param "Length" = 12.5 Feet group="Dimensions" id=7
 *     param "Mark" = "W1" Text group="Identity Data" id=7
 *     param "Count" = 3 Integer group="Other" id=7
 *     mesh vertices=8 triangles=12 min=x,y,z max=x,y,z color=r,g,b,a solid=1
 *     v x y z                     (one line per vertex, 0-based order)
 *     t i j k                     (one line per triangle, 0-based vertex indices)
 *     path diameter=D thickness=T points=N      (circular extrusion path)
 *     p x y z                     (one line per path point)
 *     points role=wall_top count=N / p x y z ... (other point lists: wall_top, wall_bottom,
 *                                 beam_axis, area_load_boundary; not imported)
 *     wall_thickness T / rotation_angle A / floor_normal x,y,z / column_ends top= bottom=
 *     grid_line p0= p1= color=0xAABBGGRR / point_cloud points=N min= max= / pc x y z color=
 *     load case="Dead" case_id=8 reaction=0 / point_load point= force= moment= /
 *     line_load ... / uniform_area_load ... / nonuniform_area_load ...
 *     segment p0= p1= color= / arc ... / circle ... / ellipse_arc ... / ellipse ... /
 *     nurbs points=N ... / hermite points=N ...   (line drawings)
 *     text_note text="..." ... / dimension start= end= color= / lines vertices=N indices=M
 *   end
 *   view id=40 uid="..."                             (one block per exported view)
 *     name "{3D}" description="" mark="" comments=""
 *     view_type Perspective
 *     camera origin= forward= right= up= perspective=1 scale=0
 *     clip_plane origin= direction=
 *     objects count=2 ids=12,13     (ids of exported components; unknown ids in unknown_ids=)
 *   end
 * kind is the Begin call: General, Wall, Beam, Column, Floor, CircularExtrusion, GridLine,
 * PointCloud, Load, GeneralLineDrawing, CADLineDrawing, Markup3D, RevisionCloud, Box or
 * Component. type is the eComponentType name: from VLIBSetComponentType, the _CategoryId of
 * VLIBBeginGeneral or the type of VLIBBeginMarkup3D/VLIBBeginComponent, else a default per
 * kind (Wall, Beam, Column, Floor, GridLine, PointCloud, Point/Line/AreaLoad after the load's
 * Set call, CADDrawing, RevisionCloudMarkup3D, BoxMarkup3D; Unknown for a circular extrusion).
 * The id= after a param is its VLIBCreateParameter id. Objects still open at VLIBEndAPIExport
 * are closed and written. The file is written at VLIBEndAPIExport (objects are buffered in a
 * temporary file as they end).
 *
 * Import (VLIBBeginImport) reads "component", "family", "operation", "issue" and "object"
 * records and ignores everything else (so an export imports again, and hand-written files
 * work too). Components:
 *   component [type=<eComponentType>] [name="..."] [uid="..."] [valid=0|1]
 *     name "..."   uid "..."   type <eComponentType>
 *     param <name> = <value> [<eUnitType>] [group="..."] [uid="..."]
 *     mesh ...  followed by  v x y z  and  t i j k  lines          -> geometry type 0
 *     extrusion thickness=T direction=x,y,z  then per profile loop:
 *       loop  followed by  p x y z  lines                           -> geometry type 1
 *     path diameter=D | radius=R [thickness=T]  then  p x y z lines -> geometry type 2
 *   end
 * A block ends at "end"; a "component", "operation" or "issue" line also ends it. Inside a
 * component, only the lines above are read (a "family" line there is a reference and is
 * skipped); points lists, loads, line drawings and the other export lines are ignored.
 * A parameter's unit decides its kind: Text (960), Integer (959), otherwise a double in that
 * unit. Without a unit, a quoted value is Text, an integer is Integer, any other number is
 * Double. Every value getter answers for every parameter (text = the value as written).
 * Triangles that refer to missing vertices are dropped. A component's type defaults to
 * Unknown; it is valid unless valid=0. Families: "family name=... [uid=...]" + param lines +
 * "end". Issues:
 *   operation name="Clash Test 1" type="Clash Test" category="Coordination" comments=""
 *   issue number=1 name="Clash 1" severity=3 status=0 uid="ISSUE-0001" reporter="a"
 *         assignee="b" summary="..." created="2024-01-02" due="" comments=""
 *   object uid=6f1c0b6e-8d2a-4c57-9c7e-2b1f3a4d5e6f-00031a2b
 * An issue belongs to the last operation before it (an issue before any operation opens an
 * operation named "Other"); an object belongs to the last issue. severity and status take a
 * number 0..4 or a member name (None/Low/Medium/High/Critical; New/Assigned/Invalid/Resolved/
 * Verified); anything else is 0. An issue without uid gets "ISSUE-<operation>-<issue>"
 * (1-based positions). Unique ids (object, component, family, parameter uid) are parsed from
 * Revit's UniqueId form, GUID-ELEMENTID (8-4-4-4-12 hex digits, then 1-8 hex digits), case
 * insensitive, braces allowed: the GUID fills Data1, Data2, Data3 and Data4a..h in the order
 * written, the element-id part fills Index, and an optional further "-XXXXXXXX" fills Index2
 * (Talrinix form). kUniqueId.AsRevitUniqueIdString() therefore gives the same text back, in
 * upper case. Any other non-empty text gets a stable hash-based id (valid, but it names no
 * Revit element); empty text gives the all-zero id. A component or family without a uid has
 * the zero id; a parameter without one gets a hash of its group and name. VLIBBeginImport
 * returns false when the file cannot be opened or holds nothing but blanks and comments.
 * Out-of-range indices return 0, "" or the zero id.
 *
 * Other behaviour. Ids: one counter from 1 for every id the export hands out (scenes,
 * documents, worksets, levels, systems, materials, parameters, load cases, containers,
 * families, objects, views); VLIBInitialize resets it. Begin.../End... calls keep a stack:
 * setters apply to the innermost open object, AddParameter* to an open family if it is
 * innermost, material setters to the open material; mismatches and unknown ids are reported on
 * stderr ("talrinix-stub: ..."), never fatal. VLIBShutdown may come any number of times.
 * Progress: VLIBShowProgress prints "Progress: <title> 0%", VLIBSetProgress prints
 * "Progress: <title> <n>%" when n changes, VLIBHideProgress prints "Progress: <title> closed".
 * VLIBSetProgress returns false while $TALRINIX_STUB_DIR/cancel exists (printing "Progress:
 * <title> cancelled" once). Selection reflection: VLIBGetSelectionReflection returns 0 unless
 * VLIBBeginSelectionReflection was called (and not VLIBEndSelectionReflection); then it
 * returns the ids of selection.txt when its content differs from the last answer, else 0; the
 * type is always 0 and the id buffer stays valid until the next call.
 * VLIBGetInstallFolder returns the folder of the loaded .so with a trailing '/'.
 * VLIBCreateNamed{Component,Resource}UniqueId return a stable hash of the name (Index = the
 * type number). VLIBGetVersion reports 2.2.0.1352.
 * ==========================================================================================
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))

typedef uint16_t u16;   /* one UTF-16 code unit */
typedef int32_t BOOL32; /* C# bool without MarshalAs: 4-byte BOOL */

typedef struct {
    uint32_t Data1;
    uint16_t Data2, Data3;
    uint8_t Data4[8]; /* Data4a .. Data4h */
    uint32_t Index, Index2;
} kUniqueId;
typedef struct { double x, y, z; } VECTOR3D;
typedef struct { double x, y, z, w; } VECTOR4D;
typedef struct { double x, y, z; int32_t color; } VECTOR3DC;
_Static_assert(sizeof(kUniqueId) == 24, "kUniqueId is 24 bytes");
_Static_assert(sizeof(VECTOR3D) == 24 && sizeof(VECTOR4D) == 32, "vector sizes");
_Static_assert(sizeof(VECTOR3DC) == 32, "VECTOR3DC is 32 bytes");

static const u16 EMPTY16[1] = {0};
static const kUniqueId ZERO_ID;

/* ---------------------------------------------------------------- memory and containers */

static void *xrealloc(void *p, size_t n)
{
    p = realloc(p, n ? n : 1);
    if (!p) {
        fputs("talrinix-stub: out of memory\n", stderr);
        abort();
    }
    return p;
}
static void *xmalloc(size_t n) { return xrealloc(NULL, n); }
static void *xcalloc(size_t n) { void *p = xmalloc(n); memset(p, 0, n); return p; }
static char *xstrdup(const char *s)
{
    if (!s) s = "";
    size_t n = strlen(s) + 1;
    return memcpy(xmalloc(n), s, n);
}

/* growable array: struct { T *a; int n, cap; } */
#define DA(T) struct { T *a; int n, cap; }
#define DA_GROW(v) ((v).n == (v).cap ? ((v).cap = (v).cap ? 2 * (v).cap : 8, \
    (v).a = xrealloc((v).a, (size_t)(v).cap * sizeof *(v).a), 0) : 0)
#define DA_NEW(v) (DA_GROW(v), memset(&(v).a[(v).n], 0, sizeof *(v).a), &(v).a[(v).n++])
#define DA_PUSH(v, x) (DA_GROW(v), (v).a[(v).n++] = (x))
#define DA_FREE(v) (free((v).a), (v).a = NULL, (v).n = (v).cap = 0)

/* growable text buffer */
typedef struct { char *s; size_t n, cap; } Buf;

static void bput(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        size_t c = b->cap ? b->cap : 256;
        while (c < b->n + n + 1) c *= 2;
        b->s = xrealloc(b->s, c);
        b->cap = c;
    }
    memcpy(b->s + b->n, s, n);
    b->n += n;
    b->s[b->n] = 0;
}
static void bputs(Buf *b, const char *s) { bput(b, s, strlen(s)); }
__attribute__((format(printf, 2, 3)))
static void bprintf(Buf *b, const char *fmt, ...)
{
    char tmp[512];
    va_list ap;
    va_start(ap, fmt);
    int n = vsnprintf(tmp, sizeof tmp, fmt, ap);
    va_end(ap);
    if (n < 0) return;
    if ((size_t)n < sizeof tmp) { bput(b, tmp, (size_t)n); return; }
    char *big = xmalloc((size_t)n + 1);
    va_start(ap, fmt);
    vsnprintf(big, (size_t)n + 1, fmt, ap);
    va_end(ap);
    bput(b, big, (size_t)n);
    free(big);
}
static void bfree(Buf *b) { free(b->s); memset(b, 0, sizeof *b); }

/* ------------------------------------------------------------------------ UTF-16 / UTF-8 */

static char *u8dup(const u16 *s) /* UTF-16 (NULL = "") -> malloc'd UTF-8 */
{
    if (!s) return xstrdup("");
    size_t n = 0;
    while (s[n]) n++;
    char *o = xmalloc(n * 3 + 1), *p = o;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00u);
            i++;
        } else if (c >= 0xD800 && c < 0xE000) {
            c = 0xFFFD;
        }
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return o;
}

static u16 *u16dup(const char *s) /* UTF-8 -> malloc'd UTF-16; bad bytes become U+FFFD */
{
    if (!s) s = "";
    size_t n = strlen(s);
    u16 *o = xmalloc((n + 1) * sizeof(u16)), *p = o;
    const unsigned char *q = (const unsigned char *)s;
    while (*q) {
        uint32_t c = *q++;
        int more = 0;
        if (c >= 0xF0 && c < 0xF8) { c &= 0x07; more = 3; }
        else if (c >= 0xE0) { c &= 0x0F; more = 2; }
        else if (c >= 0xC0) { c &= 0x1F; more = 1; }
        else if (c >= 0x80) { c = 0xFFFD; }
        for (; more > 0; more--) {
            if ((*q & 0xC0) != 0x80) { c = 0xFFFD; break; }
            c = (c << 6) | (*q++ & 0x3F);
        }
        if (c >= 0x110000 || (c >= 0xD800 && c < 0xE000)) c = 0xFFFD;
        if (c >= 0x10000) {
            c -= 0x10000;
            *p++ = (u16)(0xD800 + (c >> 10));
            *p++ = (u16)(0xDC00 + (c & 0x3FF));
        } else {
            *p++ = (u16)c;
        }
    }
    *p = 0;
    return o;
}

/* returned strings: a ring of buffers, each valid for the next 15 string-returning calls */
static const u16 *ret16(const char *s)
{
    static u16 *ring[16];
    static int slot;
    slot = (slot + 1) & 15;
    free(ring[slot]);
    ring[slot] = u16dup(s);
    return ring[slot];
}

/* ----------------------------------------------------------------- text output helpers */

static void bquote(Buf *b, const char *s)
{
    bputs(b, "\"");
    for (const char *p = s ? s : ""; *p; p++) {
        switch (*p) {
        case '"': bputs(b, "\\\""); break;
        case '\\': bputs(b, "\\\\"); break;
        case '\n': bputs(b, "\\n"); break;
        case '\r': bputs(b, "\\r"); break;
        case '\t': bputs(b, "\\t"); break;
        default: bput(b, p, 1);
        }
    }
    bputs(b, "\"");
}
static void bvec(Buf *b, VECTOR3D v) { bprintf(b, "%.12g,%.12g,%.12g", v.x, v.y, v.z); }

/* emit(b, fmt, ...): printf-like, with the stand-in's own conversions: %d int, %u unsigned,
   %g double (as %.12g), %v VECTOR3D (x,y,z), %c packed colour (0xAABBGGRR), %b bool (0/1),
   %s plain UTF-8 text, %q quoted UTF-8 text, %Q quoted UTF-16 text (NULL = ""), %% */
static void emit(Buf *b, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    for (const char *p = fmt; *p; p++) {
        if (*p != '%') {
            size_t n = strcspn(p, "%");
            bput(b, p, n);
            p += n - 1;
            continue;
        }
        switch (*++p) {
        case 'd': bprintf(b, "%d", va_arg(ap, int)); break;
        case 'u': bprintf(b, "%u", va_arg(ap, unsigned)); break;
        case 'g': bprintf(b, "%.12g", va_arg(ap, double)); break;
        case 'v': bvec(b, va_arg(ap, VECTOR3D)); break;
        case 'c': bprintf(b, "0x%08X", va_arg(ap, unsigned)); break;
        case 'b': bputs(b, va_arg(ap, int) ? "1" : "0"); break;
        case 's': bputs(b, va_arg(ap, const char *)); break;
        case 'q': bquote(b, va_arg(ap, const char *)); break;
        case 'Q': {
            char *t = u8dup(va_arg(ap, const u16 *));
            bquote(b, t);
            free(t);
            break;
        }
        case '%': bputs(b, "%"); break;
        default: p--; break; /* a lone '%' at the end */
        }
    }
    va_end(ap);
}

/* ----------------------------------------------------------------- files and messages */

static void mkdirs(const char *path)
{
    char tmp[PATH_MAX];
    snprintf(tmp, sizeof tmp, "%s", path);
    for (char *p = tmp + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(tmp, 0777); *p = '/'; }
    mkdir(tmp, 0777);
}

/* malloc'd "$TALRINIX_STUB_DIR/<name>"; the folder is created when missing */
static char *stub_path(const char *name)
{
    const char *d = getenv("TALRINIX_STUB_DIR");
    if (!d || !*d) d = "/tmp/talrinix";
    mkdirs(d);
    Buf b = {0};
    bputs(&b, d);
    if (b.s[b.n - 1] != '/') bputs(&b, "/");
    bputs(&b, name);
    return b.s;
}

static int g_warns;
__attribute__((format(printf, 1, 2)))
static void warnf(const char *fmt, ...)
{
    if (g_warns > 200) return;
    if (++g_warns > 200) { fputs("talrinix-stub: (further messages suppressed)\n", stderr); return; }
    va_list ap;
    va_start(ap, fmt);
    fputs("talrinix-stub: ", stderr);
    vfprintf(stderr, fmt, ap);
    fputc('\n', stderr);
    va_end(ap);
}

static char *read_file(const char *path) /* whole file, NUL-terminated, or NULL */
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    Buf b = {0};
    char tmp[4096];
    size_t n;
    bputs(&b, "");
    while ((n = fread(tmp, 1, sizeof tmp, f)) > 0) bput(&b, tmp, n);
    fclose(f);
    return b.s;
}

/* ----------------------------------------------------------------------- enum names */

#define CT_COUNT 140
/* eComponentType (member names; unused slots are NULL) */
static const char *const kCompType[CT_COUNT] = {
    [0]="Unknown",[1]="Unsupported",[2]="GeneralObject",[3]="GridLine",[4]="PointCloud",[5]="Floor",
    [6]="FloorEdge",[7]="StructuralFloor",[8]="Ramp",[9]="FoundationFloor",[10]="Foundation",
    [11]="Ceiling",[12]="Beam",[13]="StructuralBeam",[14]="Brace",[15]="Truss",[16]="Framing",
    [17]="Joist",[18]="Girder",[19]="Stiffner",[20]="Roof",[21]="Purlin",[22]="Skylight",[23]="Gutter",
    [24]="Column",[25]="StructuralColumn",[26]="FoundationColumn",[27]="Wall",[28]="StructuralWall",
    [29]="FoundationWall",[30]="CurtainWall",[31]="StructuralCurtainWall",[32]="Window",[33]="Mullion",
    [34]="Panel",[35]="Fascia",[36]="Cornice",[37]="Glazing",[38]="Rebar",[39]="PathRebar",
    [40]="AreaRebar",[41]="Tendon",[42]="Fabric",[43]="PointLoad",[44]="LineLoad",[45]="AreaLoad",
    [46]="CADDrawing",[47]="CADObject",[48]="CADFile",[49]="Tributary",[50]="AnalyticMass",[51]="Span",
    [52]="ArchitecturalObject",[53]="Stair",[54]="Railing",[55]="Vegetation",[56]="Door",
    [57]="FurnitureObject",[58]="Casework",[59]="PlumbingObject",[60]="PlumbingFixture",[61]="Pipe",
    [62]="PipeFitting",[63]="PipeInsulation",[64]="Sprinkler",[65]="Sewer",[66]="ElectricalObject",
    [67]="ElectricalFixture",[68]="Light",[69]="LightingFixture",[70]="CableTray",[71]="Wire",
    [72]="Switch",[73]="FireAlarm",[74]="DataDevice",[75]="CommunicationDevice",[76]="SecurityDevice",
    [77]="Conduit",[78]="MechanicalObject",[79]="Duct",[80]="DuctFitting",[81]="DuctInsulation",
    [82]="SpecialtyEquipment",[83]="Fixture",[84]="Connector",[85]="TopographyObject",[86]="Road",
    [87]="Parking",[88]="BuildingPad",[89]="Room",[90]="Area",[91]="BooleanRegionAdded",
    [92]="BooleanRegionRemoved",[93]="PointToPointDimension",[94]="OneToManyDimension",
    [95]="LineStripDimension",[96]="ClearanceDimension",[97]="AreaDimension",[98]="AngleDimension",
    [99]="SpotSlopeMarkup3D",[100]="LineMarkup3D",[101]="SpotTagMarkup3D",[102]="SpotElevationMarkup3D",
    [103]="SpotCoordinateMarkup3D",[104]="RevisionCloudMarkup3D",[105]="BoxMarkup3D",
    [106]="TextMarkup3D",[107]="LineMarkup2D",[108]="RectangleMarkup2D",[109]="CircleMarkup2D",
    [110]="ArrowMarkup2D",[111]="TextMarkup2D",[112]="CalloutMarkup2D",[113]="LineStripMarkup2D",
    [114]="PolygonMarkup2D",[115]="FabricationPart",[116]="FabricationPartInsulation",[117]="Massing",
    [118]="GroupedRebar",[119]="Coupler",[120]="Bolt",[121]="Anchor",[122]="Plate",[123]="DuctLining",
    [124]="Hanger",[125]="BridgeBearing",[126]="BridgeGirder",[127]="BridgeFoundation",
    [128]="BridgeDeck",[129]="BridgeArch",[130]="BridgeCable",[131]="BridgeTower",[132]="BridgePier",
    [133]="BridgeAbutment",[134]="PipeFittingInsulation",[135]="GridSystem",[136]="ModelLines",
    [137]="VolumeDimension",[138]="CountDimension",[139]="Marker",
};

#define CC_COUNT 27
/* eComponentCategory (member names; unused slots are NULL) */
static const char *const kCompCat[CC_COUNT] = {
    [0]="Generic",[1]="Grids",[2]="FloorSystems",[3]="GeneralFraming",[4]="Roofs",[5]="Columns",
    [6]="Walls",[7]="FacadeAndWindows",[8]="Reinforcement",[9]="Loads",[10]="External",
    [11]="Annotations2D",[12]="Annotations3D",[13]="Dimensions",[14]="Analytic",
    [15]="GeneralArchitectural",[16]="Doors",[17]="Furniture",[18]="PlumbingSystems",
    [19]="ElectricalSystems",[20]="MechanicalSystems",[21]="Topography",[22]="PointClouds",
    [23]="Spaces",[24]="Results",[25]="Tendons",[26]="Bridges",
};

#define MT_COUNT 29
/* eMaterialType (member names; unused slots are NULL) */
static const char *const kMatType[MT_COUNT] = {
    [0]="Asphalt",[1]="Ceramic",[2]="Concrete",[3]="Earth",[4]="Fabric",[5]="Gas",[6]="Glass",
    [7]="Gravel",[8]="Laminate",[9]="Liquid",[10]="Masonry",[11]="Metal",[12]="Steel",[13]="Aluminum",
    [14]="PaintAndCoating",[15]="Paper",[16]="Plaster",[17]="Plastic",[18]="ResinAndEpoxy",
    [19]="Rubber",[20]="Sand",[21]="Soil",[22]="Stone",[23]="Stucco",[24]="Substrate",[25]="Tile",
    [26]="Unknown",[27]="Wood",[28]="Prestressing",
};

#define DS_COUNT 31
/* eDocumentSource (member names; unused slots are NULL) */
static const char *const kDocSource[DS_COUNT] = {
    [0]="Unknown",[1]="Talrinix",[2]="ADAPT",[3]="ETABS",[4]="Tekla",[5]="IFC",[6]="CyclonePTS",
    [7]="CyclonePTX",[8]="WavefrontOBJ",[9]="Revit2015",[10]="Revit2016",[11]="Revit2017",
    [12]="Revit2018",[13]="Revit2019",[14]="Revit2020",[15]="Revit2021",[16]="Revit2022",
    [17]="Revit2023",[18]="Revit2024",[19]="Revit2025",[20]="Revit2026",[21]="Revit2027",
    [22]="Revit2028",[23]="Revit2029",[24]="Revit2030",[25]="LAS",[26]="LAZ",[27]="PCD",[28]="E57",
    [29]="XYZ",[30]="ASC",
};

#define RV_COUNT 26
#define RV_EXCLUDED 18 /* ExcludedComponentTypes */
/* eRegistryVariable (member names; unused slots are NULL) */
static const char *const kRegVar[RV_COUNT] = {
    [0]="IncludeHidden",[1]="TessellateDetail",[2]="TessellateCustom",[3]="ExportCacheSize_Processing",
    [4]="ExportCacheSize_FileWrite",[5]="RevitThreadCount",[6]="PointCloudsMaximumPointCount",
    [7]="PointCloudsPointAverageDistance",[8]="PointCloudsExportAll",[9]="ExportViews",
    [10]="ConsiderSurveyPointAndTrueNorth",[11]="ExportInstanceParameters",
    [12]="ExportFamilyParameters",[13]="DetectCircleSections",[14]="OriginalGeometry",
    [15]="ExportViewSpecificElements",[16]="ExportViewName",[17]="IncludeLinkedFiles",
    [18]="ExcludedComponentTypes",[19]="LowMemoryMode",[20]="AutoCompact",[21]="IncludeParameters",
    [22]="IncludeIssues",[23]="ImportFileName",[24]="IncludeGeometry",[25]="ForceFineDetailLevel",
};

#define MS_COUNT 7
/* eMechanicalSystemType (member names; unused slots are NULL) */
static const char *const kMechSys[MS_COUNT] = {
    [0]="Unknown",[1]="SupplyAir",[2]="ReturnAir",[3]="ExhaustAir",[4]="OtherAir",[5]="Fitting",
    [6]="Global",
};

#define PS_COUNT 14
/* ePlumbingSystemType (member names; unused slots are NULL) */
static const char *const kPlumbSys[PS_COUNT] = {
    [0]="Unknown",[1]="DomesticColdWater",[2]="DomesticHotWater",[3]="FireProtectDry",
    [4]="FireProtectOther",[5]="FireProtectPreaction",[6]="FireProtectWet",[7]="Fitting",[8]="Global",
    [9]="OtherPipe",[10]="ReturnHydronic",[11]="Sanitary",[12]="SupplyHydronic",[13]="Vent",
};

#define ES_COUNT 11
/* eElectricalSystemType (member names; unused slots are NULL) */
static const char *const kElecSys[ES_COUNT] = {
    [0]="Unknown",[1]="Communication",[2]="Controls",[3]="Data",[4]="FireAlarm",[5]="NurseCall",
    [6]="PowerBalanced",[7]="PowerCircuit",[8]="PowerUnBalanced",[9]="Security",[10]="Telephone",
};

#define AL_COUNT 9
/* eAlignment2D (member names; unused slots are NULL) */
static const char *const kAlign[AL_COUNT] = {
    [0]="TopLeft",[1]="Top",[2]="TopRight",[3]="Right",[4]="BottomRight",[5]="Bottom",[6]="BottomLeft",
    [7]="Left",[8]="Center",
};

#define IS_COUNT 5
/* eIssueStatus (member names; unused slots are NULL) */
static const char *const kStatus[IS_COUNT] = {
    [0]="New",[1]="Assigned",[2]="Invalid",[3]="Resolved",[4]="Verified",
};

#define SV_COUNT 5
/* eSeverity (member names; unused slots are NULL) */
static const char *const kSeverity[SV_COUNT] = {
    [0]="None",[1]="Low",[2]="Medium",[3]="High",[4]="Critical",
};

#define PB_COUNT 4
/* eMaterialPhysicalBehavior (member names; unused slots are NULL) */
static const char *const kPhys[PB_COUNT] = {
    [0]="Isotropic",[1]="Orthotropic",[2]="TransverseIsotropic",[3]="Uniaxial",
};

#define TB_COUNT 2
/* eMaterialThermalBehavior (member names; unused slots are NULL) */
static const char *const kTherm[TB_COUNT] = {
    [0]="Isotropic",[1]="Orthotropic",
};

#define WC_COUNT 5
/* eMaterialWoodConstruction (member names; unused slots are NULL) */
static const char *const kWood[WC_COUNT] = {
    [0]="Natural",[1]="Glued",[2]="GluedKertoS",[3]="GluedKertoQ",[4]="LVL",
};

#define UT_COUNT 1045
/* eUnitType (member names; unused slots are NULL) */
static const char *const kUnit[UT_COUNT] = {
    [0]="None",[1]="Meters",[2]="Feet",[3]="Inches",[4]="Centimeters",[5]="Millimeters",
    [6]="Micrometers",[7]="Yards",[8]="Decimeter",[9]="Kilometers",[10]="Miles",[11]="StationingMeters",
    [12]="StationingFeet",[13]="USSurveyFeet",[21]="Meters2",[22]="Feet2",[23]="Inches2",
    [24]="Centimeters2",[25]="Millimeters2",[26]="Micrometers2",[27]="Yards2",[28]="Acres",
    [29]="Hectares",[30]="Kilometers2",[31]="Miles2",[42]="Meters3",[43]="Feet3",[44]="Inches3",
    [45]="Centimeters3",[46]="Millimeters3",[47]="Micrometers3",[48]="Yards3",[49]="Liters",
    [50]="USGallons",[61]="KiloNewtons",[62]="TonneForce",[63]="KiloPoundForce",[64]="KilogramForce",
    [65]="PoundForce",[66]="Newtons",[67]="OunceForce",[68]="GramForce",[69]="MegaNewtons",
    [70]="Decanewtons",[71]="USTonForce",[83]="Degrees",[84]="Radians",[85]="Gradians",[96]="Kiloton",
    [97]="Tonne",[98]="KiloPound",[99]="Kilogram",[100]="Pound",[101]="Ounce",[102]="Gram",
    [103]="Milligram",[104]="USTon",[115]="InverseCelsius",[116]="InverseFahrenheit",
    [117]="MicrometersPerMeterCelsius",[118]="MicroinchesPerInchFahrenheit",[129]="Celsius",
    [130]="Fahrenheit",[131]="Kelvin",[132]="Rankine",[143]="MetersPerKilonewton",[144]="FeetPerKip",
    [155]="Pascals",[156]="KilogramForcePerMeter2",[157]="PoundsForcePerInch2",[158]="Bar",
    [159]="Atmospheres",[160]="KipPerInch2",[161]="KipPerFoot2",[162]="PoundsForcePerFoot2",
    [163]="KiloPascals",[164]="KiloNewtonsPerMeter2",[165]="MegaPascals",[166]="NewtonsPerMillimeter2",
    [167]="MegaNewtonsPerMeter2",[168]="KiloNewtonsPerCentimeter2",[169]="TonneForcePerMeter2",
    [170]="InchesOfMercury",[171]="MillimetersOfMercury",[172]="DecanewtonsPerMeter2",
    [173]="KiloNewtonsPerMillimeter2",[174]="InchesOfWater",[175]="FeetOfWater",[186]="Days",
    [187]="Hours",[188]="Minutes",[189]="Seconds",[190]="Milliseconds",[201]="Percent",[202]="PerMille",
    [213]="Ampere",[214]="Kiloampere",[215]="Milliampere",[226]="Volt",[227]="Kilovolt",
    [228]="Millivolt",[239]="Ohms",[250]="Watt",[251]="DecibelMilliwatt",[252]="DecibelWatt",
    [253]="Kilowatt",[254]="BTUPerSecond",[255]="BTUPerHour",[256]="CaloriePerSecond",
    [257]="KilocaloriePerSecond",[258]="Horsepower",[269]="VoltAmpereReactive",[280]="VoltAmpere",
    [281]="KilovoltAmpere",[292]="Farad",[303]="Henry",[314]="Coulomb",[315]="AmpereHour",[326]="Joule",
    [327]="KilowattHour",[328]="ElectronVolt",[329]="Kilojoule",[330]="Calorie",[331]="Kilocalorie",
    [342]="OhmMeter",[353]="VoltsPerMeter",[354]="NewtonsPerCoulomb",[365]="VoltMeter",[376]="Tesla",
    [377]="Gauss",[388]="Weber",[399]="Hertz",[400]="Kilohertz",[401]="Megahertz",[402]="Gigahertz",
    [413]="MetersPerSecond",[414]="KilometersPerHour",[415]="FeetPerSecond",[416]="MilesPerHour",
    [417]="FeetPerMinute",[418]="CentimetersPerMinute",[429]="MetersPerSecond2",[430]="FeetPerSecond2",
    [431]="KilometersPerSecond2",[432]="InchesPerSecond2",[433]="MilesPerSecond2",
    [444]="Meters3PerSecond",[445]="Meters3PerMinute",[446]="Meters3PerHour",
    [447]="Centimeters3PerSecond",[448]="Centimeters3PerMinute",[449]="Centimeters3PerHour",
    [450]="LitersPerSecond",[451]="LitersPerMinute",[452]="LitersPerHour",[453]="Feet3PerSecond",
    [454]="Feet3PerMinute",[455]="Feet3PerHour",[456]="Inch3PerSecond",[457]="Inch3PerMinute",
    [458]="Inch3PerHour",[459]="GallonsPerSecond",[460]="GallonsPerMinute",[461]="GallonsPerHour",
    [472]="KilogramsPerMeter3",[473]="PoundsPerFoot3",[474]="PoundsPerInch3",[485]="NewtonMeter",
    [486]="KilonewtonMeter",[487]="KilogramForceMeter",[488]="GramForceMeter",[489]="OunceForceFoot",
    [490]="PoundForceFoot",[491]="KilopoundForceFoot",[492]="DecanewtonMeter",[493]="MeganewtonMeter",
    [494]="TonneForceMeter",[505]="Byte",[506]="Kilobyte",[507]="Megabyte",[508]="Gigabyte",
    [509]="Terabyte",[520]="Poise",[521]="Centipoise",[522]="PascalSecond",[523]="PoundsPerFootHour",
    [524]="PoundsPerFootSecond",[535]="WattsPerMeterKelvin",[536]="BTUPerFootHourFahrenheit",
    [547]="JoulePerKelvin",[548]="KilojoulePerKelvin",[549]="BTUPerFahrenheit",
    [560]="JoulePerGramCelsius",[561]="JoulePerKilogramCelsius",[562]="BTUPerPoundFahrenheit",
    [573]="NanogramsPerPascalSecondMeter2",[574]="KilogramsPerPascalSecondMeter2",
    [575]="GrainPerFoot2HourInHg",[585]="Therms",[586]="BTU",[597]="WattsPerMeter2",
    [598]="WattsPerFoot2",[599]="BTUPerHourFoot2",[610]="Lux",[611]="CandlesPerFoot",
    [612]="LambertPerFoot",[623]="CandelaPerMeter2",[634]="Candela",[635]="CandlePower",[646]="Lumens",
    [657]="LumensPerWatt",[668]="NewtonsPerMeter",[669]="DecanewtonsPerMeter",
    [670]="KilonewtonsPerMeter",[671]="MeganewtonsPerMeter",[672]="KilopoundForcePerFoot",
    [673]="KilogramForcePerMeter",[674]="TonneForcePerMeter",[675]="PoundForcePerFoot",
    [676]="NewtonsPerMillimeter",[677]="KilopoundForcePerInch",[686]="WattsPerMeter2Kelvin",
    [687]="BTUPerHourFoot2Fahrenheit",[698]="Meter2KelvinPerWatt",[699]="HourFoot2FahrenheitPerBTU",
    [710]="KilogramPerMeter",[711]="PoundsPerFoot",[722]="JoulePerGram",[723]="BTUPerPound",
    [745]="KilonewtonsPerMeter3",[746]="PoundForcePerFoot3",[747]="KipPerInch3",[748]="KipPerFoot3",
    [759]="WattsPerMeter3",[760]="WattsPerFoot3",[761]="BTUPerHourFoot3",[772]="AustralianDollar",
    [773]="BahrainiDinar",[774]="BrazilianReal",[775]="BritishPound",[776]="CanadianDollar",
    [777]="CaymanIslandDollar",[778]="ChileanPeso",[779]="ChineseYuanRenminbi",[780]="CzechKoruna",
    [781]="DanishKrone",[782]="Euro",[783]="HongKongDollar",[784]="HungarianForint",[785]="IndianRupee",
    [786]="IndonesiaRupiah",[787]="IsraeliNewShekel",[788]="JapaneseYen",[789]="KoreanWon",
    [790]="KuwaitiDinar",[791]="MalaysianRinggit",[792]="MexicanPeso",[793]="NewZealandDollar",
    [794]="NorwegianKrone",[795]="OmaniRial",[796]="PakistanRupee",[797]="PhilippinePiso",
    [798]="PolishZloty",[799]="RussianRuble",[800]="SingaporeDollar",[801]="SouthAfricanRand",
    [802]="SwedishKrona",[803]="SwissFranc",[804]="TaiwanDollar",[805]="ThaiBaht",[806]="TurkishLira",
    [807]="USDollar",[818]="PascalsPerMeter",[830]="RadiansPerSecond",[841]="Meters3PerKilonewton",
    [842]="Feet3PerKip",[854]="Meters2PerKilonewton",[855]="Feet2PerKip",[866]="InverseKilonewton",
    [867]="InverseKip",[878]="NewtonMetersPerMeter",[879]="DecanewtonMetersPerMeter",
    [880]="KilonewtonMetersPerMeter",[881]="MeganewtonMetersPerMeter",
    [882]="KilogramForceMetersPerMeter",[883]="TonneForceMetersPerMeter",[884]="KipFeetPerFoot",
    [885]="PoundForceFeetPerFoot",[896]="KilonewtonMetersPerRadian",[897]="KipFeetPerRadian",
    [908]="KilonewtonMetersPerRadianPerMeter",[909]="KipFeetPerRadianPerFoot",
    [920]="LitersPerSecondMeter2",[921]="Feet3PerMinuteFoot2",[932]="Meters2PerMeter",
    [933]="Centimeters2PerMeter",[934]="Millimeters2PerMeter",[935]="Feet2PerFoot",
    [936]="Inches2PerFoot",[947]="KilogramsPerMeter2",[948]="PoundsPerFoot2",[959]="Integer",
    [960]="Text",[961]="Double",[962]="NewtonMetersPerMeter2",[963]="DecanewtonMetersPerMeter2",
    [964]="KilonewtonMetersPerMeter2",[965]="MeganewtonMetersPerMeter2",
    [966]="KilogramForceMetersPerMeter2",[967]="TonneForceMetersPerMeter2",[968]="KipFeetPerFoot2",
    [969]="PoundForceFeetPerFoot2",[980]="RadiansPerSecond2",[991]="MetersPerPixel",
    [992]="CentimetersPerPixel",[993]="MillimetersPerPixel",[994]="FeetPerPixel",[995]="InchesPerPixel",
    [1006]="MetersPerPixel2",[1007]="CentimetersPerPixel2",[1008]="MillimetersPerPixel2",
    [1009]="FeetPerPixel2",[1010]="InchesPerPixel2",[1021]="RadiansPerPixel",[1022]="DegreesPerPixel",
    [1033]="RadiansPerPixel2",[1034]="DegreesPerPixel2",
};

/* a number as text, in a ring of buffers valid for the next 7 calls */
static const char *numtext(const char *fmt, long long v)
{
    static char rot[8][32];
    static int r;
    r = (r + 1) & 7;
    snprintf(rot[r], sizeof rot[r], fmt, v);
    return rot[r];
}

static const char *ename(const char *const *t, int n, int v) /* member name, or the number */
{
    return v >= 0 && v < n && t[v] ? t[v] : numtext("%lld", v);
}

static int elookup(const char *const *t, int n, const char *s) /* name or number -> value, -1 */
{
    if (!s || !*s) return -1;
    char *end;
    long v = strtol(s, &end, 10);
    if (*end == 0) return (int)v;
    for (int i = 0; i < n; i++)
        if (t[i] && !strcasecmp(t[i], s)) return i;
    return -1;
}

/* elookup limited to the table's members; anything else is 0 */
static uint8_t emember(const char *const *t, int n, const char *s)
{
    int v = elookup(t, n, s);
    return v > 0 && v < n && t[v] ? (uint8_t)v : 0;
}
static uint8_t emember16(const char *const *t, int n, const u16 *s)
{
    char *n8 = u8dup(s);
    uint8_t v = emember(t, n, n8);
    free(n8);
    return v;
}

#define CTYPE(v) ename(kCompType, CT_COUNT, (v))
#define UNIT(v) ename(kUnit, UT_COUNT, (v))

/* ================================================================== sticky settings */

/* defaults, in eRegistryVariable order (IncludeHidden .. ForceFineDetailLevel) */
static const char *const kRegDefault[RV_COUNT] = {
    "0", "0", "0", "10000", "10000", "2", "5000000", "0.2", "1", "0", "1", "1", "1", "0", "1",
    "0", "", "0", "", "0", "0", "1", "0", "", "1", "0"};

typedef struct { char name[128]; char *v[RV_COUNT]; } Profile; /* v[i] NULL = default */
static DA(Profile) g_prof;
static char g_curprof[128] = "Default";

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    size_t n = strlen(s);
    while (n && isspace((unsigned char)s[n - 1])) s[--n] = 0;
    return s;
}

static void set_name(char *dst, size_t cap, const char *src) /* profile names: one line, no ']' */
{
    snprintf(dst, cap, "%s", src);
    for (char *p = dst; *p; p++)
        if (*p == ']' || *p == '\n' || *p == '\r' || *p == '[') *p = '_';
}

static int prof_find(const char *name)
{
    for (int i = 0; i < g_prof.n; i++)
        if (!strcmp(g_prof.a[i].name, name)) return i;
    return -1;
}
static int prof_get(const char *name)
{
    int i = prof_find(name);
    if (i >= 0) return i;
    Profile *p = DA_NEW(g_prof);
    set_name(p->name, sizeof p->name, name);
    return g_prof.n - 1;
}
static void prof_clear(Profile *p) /* every variable back to its default */
{
    for (int k = 0; k < RV_COUNT; k++) { free(p->v[k]); p->v[k] = NULL; }
}
static void prof_free(void)
{
    for (int i = 0; i < g_prof.n; i++) prof_clear(&g_prof.a[i]);
    DA_FREE(g_prof);
}

static char unesc(char c) /* the character a backslash escape stands for */
{
    return c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c;
}

static char *unescape_value(const char *s)
{
    char *o = xmalloc(strlen(s) + 1), *p = o;
    while (*s) {
        char c = *s++;
        *p++ = c == '\\' && *s ? unesc(*s++) : c;
    }
    *p = 0;
    return o;
}

static void st_load(void)
{
    prof_free();
    snprintf(g_curprof, sizeof g_curprof, "Default");
    char *path = stub_path("settings.txt");
    FILE *f = fopen(path, "r");
    free(path);
    if (f) {
        char *line = NULL;
        size_t cap = 0;
        int sec = -1;
        while (getline(&line, &cap, f) >= 0) {
            char *s = trim(line);
            if (!*s || *s == '#' || *s == ';') continue;
            if (*s == '[') {
                char *e = strchr(s, ']');
                if (e) *e = 0;
                sec = prof_get(trim(s + 1));
                continue;
            }
            char *eq = strchr(s, '=');
            if (!eq) continue;
            *eq = 0;
            char *k = trim(s), *v = trim(eq + 1);
            if (!strcasecmp(k, "profile")) {
                if (*v) set_name(g_curprof, sizeof g_curprof, v);
                continue;
            }
            int var = elookup(kRegVar, RV_COUNT, k);
            if (var < 0 || var >= RV_COUNT) continue;
            if (sec < 0) sec = prof_get(g_curprof);
            free(g_prof.a[sec].v[var]);
            g_prof.a[sec].v[var] = unescape_value(v);
        }
        free(line);
        fclose(f);
    }
    prof_get("Default");
    if (prof_find(g_curprof) < 0) prof_get(g_curprof);
}

static void st_save(void)
{
    char *path = stub_path("settings.txt");
    Buf tmp = {0};
    bprintf(&tmp, "%s.tmp%ld", path, (long)getpid());
    FILE *f = fopen(tmp.s, "w");
    if (!f) {
        warnf("cannot write %s", tmp.s);
        free(path);
        bfree(&tmp);
        return;
    }
    fprintf(f, "# Talrinix stand-in sticky settings (talrinix_stub.c)\nprofile=%s\n", g_curprof);
    for (int i = 0; i < g_prof.n; i++) {
        fprintf(f, "[%s]\n", g_prof.a[i].name);
        for (int k = 0; k < RV_COUNT; k++) {
            const char *v = g_prof.a[i].v[k] ? g_prof.a[i].v[k] : kRegDefault[k];
            fprintf(f, "%s=", kRegVar[k]);
            for (; *v; v++) {
                if (*v == '\\') fputs("\\\\", f);
                else if (*v == '\n') fputs("\\n", f);
                else if (*v == '\r') fputs("\\r", f);
                else fputc(*v, f);
            }
            fputc('\n', f);
        }
    }
    fclose(f);
    if (rename(tmp.s, path) != 0) warnf("cannot replace %s", path);
    free(path);
    bfree(&tmp);
}

static const char *st_get(int var) /* reads the file again; value of the current profile */
{
    if (var < 0 || var >= RV_COUNT) return "";
    st_load();
    const char *v = g_prof.a[prof_get(g_curprof)].v[var];
    return v ? v : kRegDefault[var];
}

static void st_set(int var, const char *value)
{
    if (var < 0 || var >= RV_COUNT) { warnf("sticky settings: unknown variable %d", var); return; }
    st_load();
    Profile *p = &g_prof.a[prof_get(g_curprof)];
    free(p->v[var]);
    p->v[var] = xstrdup(value);
    st_save();
}

static int word_true(const char *v)
{
    return !strcasecmp(v, "true") || !strcasecmp(v, "yes") || !strcasecmp(v, "on");
}

API void VLIBStickySettingsSetVariableText(uint8_t var, const u16 *value)
{
    char *v = u8dup(value);
    st_set(var, v);
    free(v);
}
API void VLIBStickySettingsSetVariableInteger(uint8_t var, int32_t value)
{
    char t[32];
    snprintf(t, sizeof t, "%d", value);
    st_set(var, t);
}
API void VLIBStickySettingsSetVariableDouble(uint8_t var, double value)
{
    char t[64];
    snprintf(t, sizeof t, "%.17g", value);
    st_set(var, t);
}
API void VLIBStickySettingsSetVariableBoolean(uint8_t var, BOOL32 value)
{
    st_set(var, value ? "1" : "0");
}
API void VLIBStickySettingsSave(void)
{
    st_load();
    st_save();
}
API void VLIBStickySettingsRead(BOOL32 bExport, uint8_t source, uint8_t unitMode)
{
    (void)bExport; (void)source; (void)unitMode;
    st_load(); /* the file is read again at every use anyway */
}
API const u16 *VLIBStickySettingsGetVariableValueText(uint8_t var) { return ret16(st_get(var)); }
API int32_t VLIBStickySettingsGetVariableValueInteger(uint8_t var)
{
    const char *v = st_get(var);
    return word_true(v) ? 1 : (int32_t)strtol(v, NULL, 10);
}
API double VLIBStickySettingsGetVariableValueDouble(uint8_t var) { return strtod(st_get(var), NULL); }
API BOOL32 VLIBStickySettingsGetVariableValueBoolean(uint8_t var)
{
    const char *v = st_get(var);
    return word_true(v) || strtod(v, NULL) != 0;
}

API BOOL32 VLIBStickySettingsIsComponentTypeExcluded(uint8_t type)
{
    char *list = xstrdup(st_get(RV_EXCLUDED));
    int hit = 0;
    for (char *tok = strtok(list, ", ;\t"); tok && !hit; tok = strtok(NULL, ", ;\t"))
        hit = elookup(kCompType, CT_COUNT, tok) == type;
    free(list);
    return hit;
}

API void VLIBStickySettingsSetIncludedComponents(int32_t count, const uint8_t *types)
{
    char included[256] = {0};
    for (int i = 0; types && i < count; i++) included[types[i]] = 1;
    Buf b = {0};
    bputs(&b, "");
    for (int t = 0; t < CT_COUNT; t++)
        if (!included[t]) bprintf(&b, "%s%d", b.n ? "," : "", t);
    st_set(RV_EXCLUDED, b.s);
    bfree(&b);
}

API BOOL32 VLIBStickySettingsSelectProfile(const u16 *name)
{
    char *n = u8dup(name);
    int ok = *n != 0;
    if (ok) {
        st_load();
        char clean[128];
        set_name(clean, sizeof clean, n);
        prof_get(clean);
        snprintf(g_curprof, sizeof g_curprof, "%s", clean);
        st_save();
    }
    free(n);
    return ok;
}

API const u16 *VLIBStickySettingsSetCurrentProfileName(const u16 *name)
{
    char *n = u8dup(name);
    char clean[128];
    set_name(clean, sizeof clean, n);
    free(n);
    st_load();
    int cur = prof_get(g_curprof);
    if (*clean && prof_find(clean) < 0) {
        if (!strcmp(g_curprof, "Default")) { /* keep Default: copy it under the new name */
            int k = prof_get(clean);
            cur = prof_find("Default");
            for (int i = 0; i < RV_COUNT; i++)
                g_prof.a[k].v[i] = g_prof.a[cur].v[i] ? xstrdup(g_prof.a[cur].v[i]) : NULL;
        } else {
            snprintf(g_prof.a[cur].name, sizeof g_prof.a[cur].name, "%s", clean);
        }
        snprintf(g_curprof, sizeof g_curprof, "%s", clean);
        st_save();
    }
    return ret16(g_curprof);
}

API void VLIBStickySettingsDeleteProfile(const u16 *name)
{
    char *n = u8dup(name);
    st_load();
    int i = prof_find(n);
    if (i >= 0 && strcmp(n, "Default") != 0) {
        prof_clear(&g_prof.a[i]);
        memmove(&g_prof.a[i], &g_prof.a[i + 1], (size_t)(g_prof.n - i - 1) * sizeof(Profile));
        g_prof.n--;
        if (!strcmp(g_curprof, n)) snprintf(g_curprof, sizeof g_curprof, "Default");
        st_save();
    }
    free(n);
}

API const u16 *VLIBStickySettingsGetDefaultProfile(void) { return ret16("Default"); }
API int32_t VLIBStickySettingsGetProfileCount(void) { st_load(); return g_prof.n; }
API const u16 *VLIBStickySettingsGetProfileName(int32_t index)
{
    st_load();
    return index >= 0 && index < g_prof.n ? ret16(g_prof.a[index].name) : EMPTY16;
}

API void VLIBStickySettingsSetCurrentProfileDefaults(void)
{
    st_load();
    prof_clear(&g_prof.a[prof_get(g_curprof)]);
    st_save();
}

/* ========================================================================== progress */

static char *g_prog_title;
static int g_prog_last = -1, g_prog_shown, g_prog_cancelled;

static const char *prog_title(void) { return g_prog_title ? g_prog_title : "Talrinix"; }

API void VLIBShowProgress(const u16 *title)
{
    free(g_prog_title);
    g_prog_title = u8dup(title);
    g_prog_shown = 1;
    g_prog_last = 0;
    g_prog_cancelled = 0;
    printf("Progress: %s 0%%\n", prog_title());
    fflush(stdout);
}

API BOOL32 VLIBSetProgress(int32_t percent)
{
    if (percent != g_prog_last) {
        g_prog_last = percent;
        printf("Progress: %s %d%%\n", prog_title(), percent);
        fflush(stdout);
    }
    char *cancel = stub_path("cancel");
    struct stat st;
    int stop = stat(cancel, &st) == 0;
    free(cancel);
    if (stop && !g_prog_cancelled) {
        g_prog_cancelled = 1;
        printf("Progress: %s cancelled\n", prog_title());
        fflush(stdout);
    }
    return !stop;
}

API void VLIBHideProgress(void)
{
    if (g_prog_shown) {
        printf("Progress: %s closed\n", prog_title());
        fflush(stdout);
    }
    g_prog_shown = 0;
    g_prog_last = -1;
}

/* =============================================================== selection reflection */

static int g_sel_on;
static char *g_sel_last;
static DA(uint32_t) g_sel;

API void VLIBBeginSelectionReflection(void)
{
    g_sel_on = 1;
    free(g_sel_last);
    g_sel_last = NULL;
}

API void VLIBEndSelectionReflection(void) { g_sel_on = 0; }

API int32_t VLIBGetSelectionReflection(uint32_t **ids, int32_t *type)
{
    static uint32_t none[1];
    if (type) *type = 0;
    if (ids) *ids = none;
    if (!g_sel_on) return 0;
    char *path = stub_path("selection.txt");
    char *text = read_file(path);
    free(path);
    if (!text) text = xstrdup("");
    if (g_sel_last && !strcmp(text, g_sel_last)) { free(text); return 0; }
    free(g_sel_last);
    g_sel_last = text;
    g_sel.n = 0;
    for (const char *p = text; *p;) {
        char *end;
        long long v = strtoll(p, &end, 10);
        if (end == p) { p++; continue; } /* skip anything that is not a number */
        DA_PUSH(g_sel, (uint32_t)v);
        p = end;
    }
    if (ids && g_sel.n) *ids = g_sel.a;
    return g_sel.n;
}

/* ===================================================================== misc queries */

API void VLIBGetVersion(int32_t *major, int32_t *minor, int32_t *build, int32_t *revision)
{
    if (major) *major = 2;
    if (minor) *minor = 2;
    if (build) *build = 0;
    if (revision) *revision = 1352;
}

API const u16 *VLIBGetInstallFolder(void)
{
    static const char anchor = 0; /* any object inside this .so */
    Dl_info info;
    char path[PATH_MAX] = "";
    if (dladdr(&anchor, &info) && info.dli_fname) {
        if (!realpath(info.dli_fname, path)) snprintf(path, sizeof path, "%s", info.dli_fname);
    }
    char *slash = strrchr(path, '/');
    if (slash) slash[1] = 0;
    else snprintf(path, sizeof path, "./");
    return ret16(path);
}

API const u16 *VLIBGetComponentTypeName(uint8_t type)
{
    return ret16(type < CT_COUNT && kCompType[type] ? kCompType[type] : "");
}
API uint8_t VLIBGetComponentType(const u16 *name) { return emember16(kCompType, CT_COUNT, name); }
API const u16 *VLIBGetComponentCategoryName(uint8_t cat)
{
    return ret16(cat < CC_COUNT ? kCompCat[cat] : "");
}
API uint8_t VLIBGetComponentCategory(const u16 *name) { return emember16(kCompCat, CC_COUNT, name); }

/* a plausible category per component type (the stand-in's own grouping) */
API uint8_t VLIBGetComponentTypeCategory(uint8_t t)
{
    static const struct { uint8_t lo, hi, cat; } map[] = {
        {3, 3, 1}, {135, 135, 1},                     /* Grids */
        {4, 4, 22},                                   /* PointClouds */
        {5, 11, 2},                                   /* FloorSystems */
        {12, 19, 3}, {120, 122, 3},                   /* GeneralFraming (+ bolts, anchors, plates) */
        {20, 23, 4},                                  /* Roofs */
        {24, 26, 5},                                  /* Columns */
        {27, 31, 6},                                  /* Walls */
        {32, 37, 7},                                  /* FacadeAndWindows */
        {38, 40, 8}, {42, 42, 8}, {118, 119, 8},      /* Reinforcement */
        {41, 41, 25},                                 /* Tendons */
        {43, 45, 9},                                  /* Loads */
        {46, 48, 10},                                 /* External (CAD) */
        {49, 51, 14},                                 /* Analytic */
        {52, 55, 15}, {117, 117, 15},                 /* GeneralArchitectural */
        {56, 56, 16},                                 /* Doors */
        {57, 58, 17},                                 /* Furniture */
        {59, 65, 18}, {134, 134, 18},                 /* PlumbingSystems */
        {66, 77, 19},                                 /* ElectricalSystems */
        {78, 84, 20}, {115, 116, 20}, {123, 124, 20}, /* MechanicalSystems */
        {85, 88, 21},                                 /* Topography */
        {89, 90, 23},                                 /* Spaces */
        {93, 98, 13}, {137, 138, 13},                 /* Dimensions */
        {99, 106, 12}, {136, 136, 12}, {139, 139, 12},/* Annotations3D */
        {107, 114, 11},                               /* Annotations2D */
        {125, 133, 26},                               /* Bridges */
    };
    for (size_t i = 0; i < sizeof map / sizeof map[0]; i++)
        if (t >= map[i].lo && t <= map[i].hi) return map[i].cat;
    return 0;
}

API uint8_t VLIBGetUnitDataType(int16_t unit) /* eDataType: 0 None, 1 Integer, 2 Double, 4 Text */
{
    return unit == 959 ? 1 : unit == 960 ? 4 : unit == 0 ? 0 : 2;
}

/* ========================================================================= unique ids */

static uint64_t fnv1a(const char *s, uint64_t h)
{
    for (; *s; s++) { h ^= (unsigned char)*s; h *= 0x100000001b3ULL; }
    return h;
}

static kUniqueId hashed_uid(const char *text, uint32_t index, uint32_t index2)
{
    uint64_t h1 = fnv1a(text, 0xcbf29ce484222325ULL), h2 = fnv1a(text, h1 ^ 0x9e3779b97f4a7c15ULL);
    kUniqueId u;
    u.Data1 = (uint32_t)(h1 >> 32);
    u.Data2 = (uint16_t)(h1 >> 16);
    u.Data3 = (uint16_t)((h1 & 0x0FFF) | 0x5000); /* never all zero */
    for (int i = 0; i < 8; i++) u.Data4[i] = (uint8_t)(h2 >> (56 - 8 * i));
    u.Index = index;
    u.Index2 = index2;
    return u;
}

/* GUID-ELEMENTID[-INDEX2] hex text -> id; returns 0 when the text has another shape.
   Surrounding blanks and any '{' '}' are ignored. */
static int uid_parse(const char *text, kUniqueId *u)
{
    static const int len[5] = {8, 4, 4, 4, 12};
    uint64_t g[7] = {0};
    int ng = 0;
    char buf[128], *s = buf;
    size_t k = 0;
    for (const char *p = text; *p && k + 1 < sizeof buf; p++)
        if (*p != '{' && *p != '}' && !isspace((unsigned char)*p)) buf[k++] = *p;
    buf[k] = 0;
    memset(u, 0, sizeof *u);
    for (;;) {
        int n = 0;
        uint64_t v = 0;
        while (isxdigit((unsigned char)*s) && n < 16) {
            int c = tolower((unsigned char)*s++);
            v = v * 16 + (uint64_t)(c <= '9' ? c - '0' : c - 'a' + 10);
            n++;
        }
        if (ng < 5 ? n != len[ng] : (n < 1 || n > 8)) return 0;
        g[ng++] = v;
        if (*s == '-' && ng < 7) { s++; continue; }
        break;
    }
    if (*s || ng < 5) return 0;
    u->Data1 = (uint32_t)g[0];
    u->Data2 = (uint16_t)g[1];
    u->Data3 = (uint16_t)g[2];
    u->Data4[0] = (uint8_t)(g[3] >> 8);
    u->Data4[1] = (uint8_t)g[3];
    for (int i = 0; i < 6; i++) u->Data4[2 + i] = (uint8_t)(g[4] >> (40 - 8 * i));
    u->Index = ng > 5 ? (uint32_t)g[5] : 0;
    u->Index2 = ng > 6 ? (uint32_t)g[6] : 0;
    return 1;
}

static kUniqueId uid_from_text(const char *s)
{
    kUniqueId u;
    if (!s || !*s) return ZERO_ID;
    if (uid_parse(s, &u)) return u;
    return hashed_uid(s, 0, 0xFFFFFFFFu);
}

static kUniqueId named_uid(const char *what, uint8_t type, const u16 *name, uint32_t index2)
{
    char *n = u8dup(name);
    Buf b = {0};
    bprintf(&b, "%s:%u:%s", what, type, n);
    kUniqueId u = hashed_uid(b.s, type, index2);
    free(n);
    bfree(&b);
    return u;
}
API kUniqueId VLIBCreateNamedResourceUniqueId(uint8_t type, const u16 *name)
{
    return named_uid("resource", type, name, 2);
}
API kUniqueId VLIBCreateNamedComponentUniqueId(uint8_t type, const u16 *name)
{
    return named_uid("component", type, name, 1);
}

/* ============================================================================ export */

enum { K_GENERAL, K_WALL, K_BEAM, K_COLUMN, K_FLOOR, K_CIRCEXT, K_GRID, K_POINTCLOUD, K_LOAD,
       K_GENLINES, K_CADLINES, K_MARKUP, K_REVCLOUD, K_BOX, K_COMPONENT, K_VIEW, K_COUNT };
static const char *const kKindName[K_COUNT] = {
    "General", "Wall", "Beam", "Column", "Floor", "CircularExtrusion", "GridLine", "PointCloud",
    "Load", "GeneralLineDrawing", "CADLineDrawing", "Markup3D", "RevisionCloud", "Box",
    "Component", "View"};
/* component type used when no VLIBSetComponentType arrives */
static const uint8_t kKindType[K_COUNT] = {2, 27, 12, 24, 5, 0, 3, 4, 43, 46, 46, 0, 104, 105, 0, 0};

/* entities of the id space */
enum { E_NONE, E_SCENE, E_DOC, E_WORKSET, E_LEVEL, E_SYSTEM, E_MATERIAL, E_PARAM, E_LOADCASE,
       E_CONTAINER, E_FAMILY, E_OBJECT, E_VIEW, E_COUNT };
static const char *const kEntName[E_COUNT] = {
    "none", "scenes", "documents", "worksets", "levels", "systems", "materials", "parameters",
    "loadcases", "containers", "families", "components", "views"};

typedef struct {
    uint32_t id;
    int kind;
    char *name, *group; /* group: parameters only */
    Buf text;           /* the entity's lines in the output */
} Ent;
typedef struct { uint8_t kind; int ent; } IdRef;

typedef struct {
    uint32_t id;
    int kind, type, type_set;
    char *name, *desc, *mark, *comments, *geom, *uid;
    int32_t revit;
    int has_revit;
    uint32_t scene, doc, ws, lbot, ltop, core, surf, family, container;
    Buf sys;  /* " \"name\"" per system */
    Buf body; /* parameters and geometry, in call order */
} Obj;

enum { IT_OBJ, IT_MAT, IT_FAM };
typedef struct { int it; Obj *o; int ent; } Item;

static struct {
    int exporting;
    char *project;
    int launch;
    Buf options;
    DA(IdRef) ids;
    DA(Ent) ents;
    FILE *body;
    long kind_count[K_COUNT], type_count[256];
    long n_components, n_views, n_meshes, n_triangles;
    Item stack[64];
    int sp;
} S;

static void obj_free(Obj *o)
{
    char **s[] = {&o->name, &o->desc, &o->mark, &o->comments, &o->geom, &o->uid};
    for (size_t i = 0; i < sizeof s / sizeof s[0]; i++) free(*s[i]);
    bfree(&o->sys);
    bfree(&o->body);
    free(o);
}

static void session_reset(void)
{
    for (int i = 0; i < S.sp; i++)
        if (S.stack[i].it == IT_OBJ) obj_free(S.stack[i].o);
    for (int i = 0; i < S.ents.n; i++) {
        free(S.ents.a[i].name);
        free(S.ents.a[i].group);
        bfree(&S.ents.a[i].text);
    }
    DA_FREE(S.ents);
    DA_FREE(S.ids);
    if (S.body) fclose(S.body);
    free(S.project);
    bfree(&S.options);
    memset(&S, 0, sizeof S);
}

static uint32_t new_id(int kind, int ent)
{
    IdRef r = {(uint8_t)kind, ent};
    DA_PUSH(S.ids, r);
    return (uint32_t)S.ids.n;
}

static int id_kind(uint32_t id) { return id >= 1 && id <= (uint32_t)S.ids.n ? S.ids.a[id - 1].kind : E_NONE; }

static Ent *ent_of(uint32_t id, int kind)
{
    if (id_kind(id) != kind || S.ids.a[id - 1].ent < 0) return NULL;
    return &S.ents.a[S.ids.a[id - 1].ent];
}

static const char *ref_name(uint32_t id, int kind) /* name of an entity, or "#<id>?" */
{
    Ent *e = ent_of(id, kind);
    if (e) return e->name;
    if (id) warnf("id %u is not a known %s entry", id, kEntName[kind]);
    return numtext("#%lld?", id);
}

/* starts an entity line "<word> id=N name=..." and returns its text buffer */
static Buf *ent_start(int kind, const char *word, const u16 *name, uint32_t *id)
{
    Ent *e = DA_NEW(S.ents);
    e->kind = kind;
    e->name = u8dup(name);
    e->id = *id = new_id(kind, S.ents.n - 1);
    emit(&e->text, "%s id=%u name=%q", word, e->id, e->name);
    return &e->text;
}

/* --------------------------------------------------------------------- open items */

static int push_item(int it, Obj *o, int ent)
{
    if (S.sp >= (int)(sizeof S.stack / sizeof S.stack[0])) {
        warnf("too many nested Begin calls");
        return 0;
    }
    S.stack[S.sp].it = it;
    S.stack[S.sp].o = o;
    S.stack[S.sp].ent = ent;
    S.sp++;
    return 1;
}

/* opens an object; returns it (NULL when it could not be opened) and its id in *id */
static Obj *obj_open(int kind, int type, int type_set, uint32_t *id)
{
    Obj *o = xcalloc(sizeof *o);
    o->kind = kind;
    o->type = type;
    o->type_set = type_set;
    o->id = *id = new_id(kind == K_VIEW ? E_VIEW : E_OBJECT, -1);
    if (push_item(IT_OBJ, o, -1)) return o;
    obj_free(o);
    return NULL;
}
static uint32_t obj_begin(int kind, int type, int type_set)
{
    uint32_t id;
    obj_open(kind, type, type_set, &id);
    return id;
}

static Obj *cur_obj(const char *fn)
{
    for (int i = S.sp - 1; i >= 0; i--)
        if (S.stack[i].it == IT_OBJ) return S.stack[i].o;
    warnf("%s: no open object", fn);
    return NULL;
}

static Obj *cur_kind(const char *fn, int kind) /* the open object, expected to be of this kind */
{
    Obj *o = cur_obj(fn);
    if (o && o->kind != kind && !(kind == K_GENLINES && o->kind == K_CADLINES))
        warnf("%s: the open object is a %s", fn, kKindName[o->kind]);
    return o;
}

static Ent *cur_material(const char *fn)
{
    for (int i = S.sp - 1; i >= 0; i--)
        if (S.stack[i].it == IT_MAT) return &S.ents.a[S.stack[i].ent];
    warnf("%s: no open material", fn);
    return NULL;
}

static void body_write(const Buf *b)
{
    if (!S.body) S.body = tmpfile();
    if (!S.body) { warnf("cannot create a temporary file"); return; }
    fwrite(b->s, 1, b->n, S.body);
}

static void ref_line(Buf *b, const char *label, uint32_t id, int kind)
{
    if (id) emit(b, "  %s %q id=%u\n", label, ref_name(id, kind), id);
}

static void obj_write(Obj *o)
{
    Buf b = {0};
    if (o->kind == K_VIEW) {
        emit(&b, "view id=%u uid=%q\n", o->id, o->uid ? o->uid : "");
        S.n_views++;
    } else {
        int t = o->type & 0xFF;
        emit(&b, "component id=%u kind=%s type=%s\n", o->id, kKindName[o->kind], CTYPE(t));
        S.n_components++;
        S.kind_count[o->kind]++;
        S.type_count[t]++;
    }
    emit(&b, "  name %q description=%q mark=%q comments=%q\n", o->name ? o->name : "",
         o->desc ? o->desc : "", o->mark ? o->mark : "", o->comments ? o->comments : "");
    if (o->geom) emit(&b, "  geometry_name %q\n", o->geom);
    if (o->uid && o->kind != K_VIEW) emit(&b, "  uid %q\n", o->uid);
    if (o->has_revit) emit(&b, "  revit_id %d\n", o->revit);
    ref_line(&b, "scene", o->scene, E_SCENE);
    ref_line(&b, "document", o->doc, E_DOC);
    ref_line(&b, "workset", o->ws, E_WORKSET);
    if (o->lbot || o->ltop) {
        bputs(&b, "  levels");
        if (o->lbot) emit(&b, " bottom=%q", ref_name(o->lbot, E_LEVEL));
        if (o->ltop) emit(&b, " top=%q", ref_name(o->ltop, E_LEVEL));
        bputs(&b, "\n");
    }
    ref_line(&b, "core_material", o->core, E_MATERIAL);
    ref_line(&b, "surface_material", o->surf, E_MATERIAL);
    ref_line(&b, "family", o->family, E_FAMILY);
    ref_line(&b, "container", o->container, E_CONTAINER);
    if (o->sys.n) bprintf(&b, "  systems%s\n", o->sys.s);
    if (o->body.n) bput(&b, o->body.s, o->body.n);
    bputs(&b, "end\n\n");
    body_write(&b);
    bfree(&b);
}

static void item_finish(Item *it)
{
    if (it->it == IT_OBJ) {
        obj_write(it->o);
        obj_free(it->o);
    }
}

static const char *item_name(const Item *it)
{
    return it->it == IT_OBJ ? kKindName[it->o->kind] : it->it == IT_MAT ? "material" : "family";
}

/* closes the innermost open item matching (it, kind1/kind2); unfinished items above it are
   closed too, with a message */
static void item_end(int it, int k1, int k2, const char *fn)
{
    int i;
    for (i = S.sp - 1; i >= 0; i--) {
        Item *x = &S.stack[i];
        if (x->it == it && (it != IT_OBJ || x->o->kind == k1 || x->o->kind == k2)) break;
    }
    if (i < 0) {
        warnf("%s: nothing of that kind is open", fn);
        return;
    }
    while (S.sp - 1 > i) {
        Item *x = &S.stack[--S.sp];
        warnf("%s: closing the unfinished %s", fn, item_name(x));
        item_finish(x);
    }
    item_finish(&S.stack[--S.sp]);
}
#define END_OBJ(k1, k2) item_end(IT_OBJ, (k1), (k2), __func__)

/* -------------------------------------------------------------------------- session */

static void import_clear(void);

API void VLIBInitialize(void) /* a new export or import session */
{
    session_reset();
    import_clear();
    g_warns = 0;
}

API void VLIBSetOptions(const u16 *author, const u16 *orgName, const u16 *orgDesc,
                        const u16 *client, const u16 *projName, const u16 *projNumber,
                        const u16 *building, const u16 *address, const u16 *status,
                        int16_t uDist, int16_t uForce, int16_t uTemp, int16_t uArea,
                        int16_t uVol, int16_t uAngle, int16_t uMass, int16_t uPress,
                        int32_t dDist, int32_t dForce, int32_t dTemp, int32_t dArea, int32_t dVol,
                        int32_t dAngle, int32_t dMass, int32_t dPress, int32_t threads,
                        BOOL32 detectCircles, BOOL32 lowMemory, BOOL32 autoCompact)
{
    Buf *b = &S.options;
    bfree(b);
    emit(b, "options author=%Q organization=%Q organization_description=%Q client=%Q", author,
         orgName, orgDesc, client);
    emit(b, " project_name=%Q project_number=%Q building=%Q address=%Q status=%Q\n", projName,
         projNumber, building, address, status);
    emit(b, "units distance=%s force=%s temperature=%s area=%s volume=%s angle=%s mass=%s"
         " pressure=%s\n", UNIT(uDist), UNIT(uForce), UNIT(uTemp), UNIT(uArea), UNIT(uVol),
         UNIT(uAngle), UNIT(uMass), UNIT(uPress));
    emit(b, "decimals distance=%d force=%d temperature=%d area=%d volume=%d angle=%d mass=%d"
         " pressure=%d\n", dDist, dForce, dTemp, dArea, dVol, dAngle, dMass, dPress);
    emit(b, "settings revit_threads=%d detect_circle_sections=%b low_memory_mode=%b"
         " auto_compact=%b\n", threads, detectCircles, lowMemory, autoCompact);
}

API void VLIBBeginAPIExport(const u16 *projectName)
{
    if (S.exporting) warnf("VLIBBeginAPIExport: an export is already open");
    free(S.project);
    S.project = u8dup(projectName);
    S.exporting = 1;
}

static char *export_path(void) /* $DIR/<project file name without extension>.talrinix.txt */
{
    const char *p = S.project ? S.project : "";
    const char *base = p;
    for (const char *q = p; *q; q++)
        if (*q == '/' || *q == '\\') base = q + 1;
    char *stem = xstrdup(base);
    char *dot = strrchr(stem, '.');
    if (dot && dot != stem) *dot = 0;
    Buf name = {0};
    bprintf(&name, "%s.talrinix.txt", *stem ? stem : "Untitled");
    free(stem);
    char *path = stub_path(name.s);
    bfree(&name);
    return path;
}

API BOOL32 VLIBEndAPIExport(BOOL32 launchProgram)
{
    if (!S.exporting) warnf("VLIBEndAPIExport without VLIBBeginAPIExport");
    while (S.sp > 0) {
        Item *x = &S.stack[--S.sp];
        warnf("VLIBEndAPIExport: closing the unfinished %s", item_name(x));
        item_finish(x);
    }
    Buf h = {0};
    emit(&h, "# Talrinix stand-in export, written by talrinix_stub.c (not by Talrinix)\n"
         "talrinix-export version=1\nproject name=%q launch_program=%b\n",
         S.project ? S.project : "", launchProgram);
    if (S.options.n) bputs(&h, S.options.s);
    bprintf(&h, "counts components=%ld views=%ld meshes=%ld triangles=%ld", S.n_components,
            S.n_views, S.n_meshes, S.n_triangles);
    for (int k = E_SCENE; k <= E_FAMILY; k++) {
        long n = 0;
        for (int i = 0; i < S.ents.n; i++) n += S.ents.a[i].kind == k;
        bprintf(&h, " %s=%ld", kEntName[k], n);
    }
    bputs(&h, "\n");
    for (int k = 0; k < K_COUNT; k++)
        if (S.kind_count[k]) bprintf(&h, "count kind=%s n=%ld\n", kKindName[k], S.kind_count[k]);
    for (int t = 0; t < 256; t++)
        if (S.type_count[t]) bprintf(&h, "count type=%s n=%ld\n", CTYPE(t), S.type_count[t]);
    static const int order[] = {E_SCENE, E_DOC, E_WORKSET, E_LEVEL, E_SYSTEM, E_MATERIAL,
                                E_PARAM, E_LOADCASE, E_CONTAINER, E_FAMILY};
    for (size_t k = 0; k < sizeof order / sizeof order[0]; k++) {
        int any = 0;
        for (int i = 0; i < S.ents.n; i++) {
            Ent *e = &S.ents.a[i];
            if (e->kind != order[k]) continue;
            if (!any++) bprintf(&h, "\n# %s\n", kEntName[order[k]]);
            bput(&h, e->text.s, e->text.n);
            if (e->kind == E_FAMILY) bputs(&h, "end\n");
        }
    }
    bputs(&h, "\n# components and views\n");

    char *path = export_path();
    FILE *f = fopen(path, "w");
    int ok = f != NULL;
    if (f) {
        fwrite(h.s, 1, h.n, f);
        if (S.body) {
            char tmp[65536];
            size_t n;
            fflush(S.body);
            rewind(S.body);
            while ((n = fread(tmp, 1, sizeof tmp, S.body)) > 0) fwrite(tmp, 1, n, f);
        }
        fputs("# end of export\n", f);
        ok = fclose(f) == 0;
    }
    if (ok) {
        printf("Talrinix: exported scene written to %s\n", path);
        fflush(stdout);
    } else {
        warnf("VLIBEndAPIExport: cannot write %s", path);
    }
    free(path);
    bfree(&h);
    if (S.body) fclose(S.body);
    S.body = NULL;
    S.n_components = S.n_views = S.n_meshes = S.n_triangles = 0;
    memset(S.kind_count, 0, sizeof S.kind_count);
    memset(S.type_count, 0, sizeof S.type_count);
    S.exporting = 0;
    return ok;
}

API void VLIBShutdown(void) /* may come many times, also without Initialize */
{
    session_reset();
    import_clear();
}

API BOOL32 VLIBWaitForWriteQueue(int32_t exportCache, int32_t writeCache)
{
    (void)exportCache; (void)writeCache;
    return !S.body || fflush(S.body) == 0;
}

/* ---------------------------------------------------------- tables (Create... calls) */

API uint32_t VLIBCreateScene(const u16 *name, const u16 *revitDocUid, VECTOR3D survey,
                             VECTOR3D basePoint, double baseAngle)
{
    uint32_t id;
    emit(ent_start(E_SCENE, "scene", name, &id), " revit_uid=%Q survey=%v base=%v angle=%g\n",
         revitDocUid, survey, basePoint, baseAngle);
    return id;
}

API uint32_t VLIBCreateDocument(const u16 *name, uint8_t source, const u16 *uid)
{
    uint32_t id;
    emit(ent_start(E_DOC, "document", name, &id), " source=%s uid=%Q\n",
         ename(kDocSource, DS_COUNT, source), uid);
    return id;
}

API uint32_t VLIBCreateWorkset(const u16 *name, const u16 *uid)
{
    uint32_t id;
    emit(ent_start(E_WORKSET, "workset", name, &id), " uid=%Q\n", uid);
    return id;
}

API uint32_t VLIBCreateLevel(double elevation, const u16 *name, const u16 *uid, uint32_t sceneId,
                             const u16 *docUid)
{
    uint32_t id;
    emit(ent_start(E_LEVEL, "level", name, &id), " elevation=%g uid=%Q scene=%u document_uid=%Q\n",
         elevation, uid, sceneId, docUid);
    return id;
}

API uint32_t VLIBCreateContainer(const u16 *name, const u16 *comments, const u16 *mark,
                                 const u16 *description, uint32_t botLevel, uint32_t topLevel,
                                 uint32_t docId, uint32_t worksetId, uint8_t type, const u16 *uid,
                                 int32_t revitId)
{
    uint32_t id;
    Buf *b = ent_start(E_CONTAINER, "container", name, &id);
    emit(b, " comments=%Q mark=%Q description=%Q", comments, mark, description);
    if (botLevel) emit(b, " bottom_level=%q", ref_name(botLevel, E_LEVEL));
    if (topLevel) emit(b, " top_level=%q", ref_name(topLevel, E_LEVEL));
    if (docId) emit(b, " document=%q", ref_name(docId, E_DOC));
    if (worksetId) emit(b, " workset=%q", ref_name(worksetId, E_WORKSET));
    emit(b, " type=%s uid=%Q revit_id=%d\n", CTYPE(type), uid, revitId);
    return id;
}

API uint32_t VLIBCreateMechanicalSystem(const u16 *uid, const u16 *name, uint8_t type,
                                        const u16 *baseEquipment, const u16 *abbreviation,
                                        double pressureLoss, double flow, double staticPressure)
{
    uint32_t id;
    emit(ent_start(E_SYSTEM, "system", name, &id), " kind=Mechanical type=%s uid=%Q"
         " base_equipment=%Q abbreviation=%Q pressure_loss_critical_path=%g flow=%g"
         " static_pressure=%g\n", ename(kMechSys, MS_COUNT, type), uid, baseEquipment,
         abbreviation, pressureLoss, flow, staticPressure);
    return id;
}

API uint32_t VLIBCreatePlumbingSystem(const u16 *uid, const u16 *name, uint8_t type,
                                      const u16 *baseEquipment, const u16 *abbreviation,
                                      double pressureLoss, double flow, double staticPressure,
                                      double fixtureUnits)
{
    uint32_t id;
    emit(ent_start(E_SYSTEM, "system", name, &id), " kind=Plumbing type=%s uid=%Q"
         " base_equipment=%Q abbreviation=%Q pressure_loss_critical_path=%g flow=%g"
         " static_pressure=%g fixture_units=%g\n", ename(kPlumbSys, PS_COUNT, type), uid,
         baseEquipment, abbreviation, pressureLoss, flow, staticPressure, fixtureUnits);
    return id;
}

API uint32_t VLIBCreateElectricalSystem(
    const u16 *uid, const u16 *name, uint8_t type, int32_t circuitType, const u16 *baseEquipment,
    const u16 *abbreviation, double appCurrent, double appCurrentA, double appCurrentB,
    double appCurrentC, double appLoad, double appLoadA, double appLoadB, double appLoadC,
    BOOL32 balancedLoad, int32_t groundConductors, int32_t hotConductors,
    int32_t neutralConductors, int32_t poles, const u16 *loadClassifications,
    const u16 *loadName, double powerFactor, int32_t powerFactorState, double rating,
    int32_t runs, double trueCurrent, double trueCurrentA, double trueCurrentB,
    double trueCurrentC, double trueLoad, double trueLoadA, double trueLoadB, double trueLoadC,
    double voltage, double voltageDrop)
{
    uint32_t id;
    Buf *b = ent_start(E_SYSTEM, "system", name, &id);
    emit(b, " kind=Electrical type=%s circuit_type=%d uid=%Q base_equipment=%Q abbreviation=%Q\n",
         ename(kElecSys, ES_COUNT, type), circuitType, uid, baseEquipment, abbreviation);
    emit(b, "  apparent_current=%g,%g,%g,%g apparent_load=%g,%g,%g,%g balanced_load=%b"
         " conductors_ground=%d conductors_hot=%d conductors_neutral=%d poles=%d\n", appCurrent,
         appCurrentA, appCurrentB, appCurrentC, appLoad, appLoadA, appLoadB, appLoadC,
         balancedLoad, groundConductors, hotConductors, neutralConductors, poles);
    emit(b, "  load_classifications=%Q load_name=%Q power_factor=%g power_factor_state=%d"
         " rating=%g runs=%d\n", loadClassifications, loadName, powerFactor, powerFactorState,
         rating, runs);
    emit(b, "  true_current=%g,%g,%g,%g true_load=%g,%g,%g,%g voltage=%g voltage_drop=%g\n",
         trueCurrent, trueCurrentA, trueCurrentB, trueCurrentC, trueLoad, trueLoadA, trueLoadB,
         trueLoadC, voltage, voltageDrop);
    return id;
}

API uint32_t VLIBCreateParameter(const u16 *group, const u16 *name, int16_t unit)
{
    uint32_t id;
    Buf *b = ent_start(E_PARAM, "parameter", name, &id);
    Ent *e = ent_of(id, E_PARAM);
    e->group = u8dup(group);
    emit(b, " group=%q unit=%s\n", e->group, UNIT(unit));
    return id;
}

API void VLIBBeginLoadCasesAndCombinations(void) {}
API void VLIBEndLoadCasesAndCombinations(void) {}

API uint32_t VLIBCreateLoadCase(const u16 *name, const u16 *type, const u16 *uid)
{
    uint32_t id;
    emit(ent_start(E_LOADCASE, "loadcase", name, &id), " category=%Q uid=%Q\n", type, uid);
    return id;
}

API uint32_t VLIBCreateLoadCombination(const u16 *name, const u16 *formula, const u16 *uid)
{
    uint32_t id;
    emit(ent_start(E_LOADCASE, "loadcombination", name, &id), " formula=%Q uid=%Q\n", formula, uid);
    return id;
}

/* ------------------------------------------------------------- materials, families */

API uint32_t VLIBBeginMaterial(const u16 *name, uint8_t type, uint32_t color, const u16 *uid)
{
    uint32_t id;
    emit(ent_start(E_MATERIAL, "material", name, &id), " type=%s rgba=%u,%u,%u,%u uid=%Q\n",
         ename(kMatType, MT_COUNT, type), color & 0xFF, (color >> 8) & 0xFF,
         (color >> 16) & 0xFF, color >> 24, uid);
    push_item(IT_MAT, NULL, S.ids.a[id - 1].ent);
    return id;
}

API void VLIBEndMaterial(void) { item_end(IT_MAT, 0, 0, __func__); }

#define MAT_TEXT() Ent *e = cur_material(__func__); if (!e) return; Buf *b = &e->text

API void VLIBSetMaterialMechanicalProperties(uint8_t behavior, double density, VECTOR3D youngs,
                                             VECTOR3D poisson, VECTOR3D shear)
{
    MAT_TEXT();
    emit(b, "  mechanical behavior=%s density=%g youngs_modulus=%v poissons_ratio=%v"
         " shear_modulus=%v\n", ename(kPhys, PB_COUNT, behavior), density, youngs, poisson, shear);
}

API void VLIBSetMaterialConcreteProperties(double compression, double shearMod, BOOL32 light)
{
    MAT_TEXT();
    emit(b, "  concrete compression=%g shear_strength_modification=%g lightweight=%b\n",
         compression, shearMod, light);
}

API void VLIBSetMaterialStrengthProperties(double yield, double tensile)
{
    MAT_TEXT();
    emit(b, "  strength yield=%g tensile=%g\n", yield, tensile);
}

API void VLIBSetMaterialWoodProperties(const u16 *species, const u16 *grade, double bending,
                                       double tensile, double compParallel, double compPerp,
                                       double shearParallel, double tensionParallel,
                                       double tensionPerp, double averageModulus,
                                       uint8_t construction)
{
    MAT_TEXT();
    emit(b, "  wood species=%Q grade=%Q bending=%g tensile=%g compression_parallel=%g"
         " compression_perpendicular=%g shear_parallel=%g tension_parallel=%g"
         " tension_perpendicular=%g average_modulus=%g construction=%s\n", species, grade,
         bending, tensile, compParallel, compPerp, shearParallel, tensionParallel, tensionPerp,
         averageModulus, ename(kWood, WC_COUNT, construction));
}

API void VLIBSetMaterialThermalProperties(uint8_t behavior, VECTOR3D expansion, BOOL32 transmits,
                                          VECTOR3D conductivity, double specificHeat,
                                          double emissivity, double permeability,
                                          double porosity, double reflectivity,
                                          double resistivity, double viscosity,
                                          double heatOfVaporization, double vaporPressure,
                                          double compressibility)
{
    MAT_TEXT();
    emit(b, "  thermal behavior=%s expansion=%v transmits_light=%b conductivity=%v"
         " specific_heat=%g emissivity=%g permeability=%g porosity=%g reflectivity=%g"
         " electrical_resistivity=%g viscosity=%g specific_heat_of_vaporization=%g"
         " vapor_pressure=%g compressibility=%g\n", ename(kTherm, TB_COUNT, behavior), expansion,
         transmits, conductivity, specificHeat, emissivity, permeability, porosity, reflectivity,
         resistivity, viscosity, heatOfVaporization, vaporPressure, compressibility);
}

API uint32_t VLIBBeginFamily(const u16 *name)
{
    uint32_t id;
    bputs(ent_start(E_FAMILY, "family", name, &id), "\n");
    push_item(IT_FAM, NULL, S.ids.a[id - 1].ent);
    return id;
}

API void VLIBEndFamily(void) { item_end(IT_FAM, 0, 0, __func__); }

/* ----------------------------------------------------------------- common setters */

#define OBJ() Obj *o = cur_obj(__func__); if (!o) return

static void set_str(char **dst, const u16 *s)
{
    free(*dst);
    *dst = u8dup(s);
}

API void VLIBSetName(const u16 *name, const u16 *description, const u16 *mark, const u16 *comments)
{
    OBJ();
    set_str(&o->name, name);
    set_str(&o->desc, description);
    set_str(&o->mark, mark);
    set_str(&o->comments, comments);
}

API void VLIBSetScene(uint32_t id) { OBJ(); o->scene = id; }
API void VLIBSetGeometryName(const u16 *name) { OBJ(); set_str(&o->geom, name); }
API void VLIBSetUniqueId(const u16 *uid, BOOL32 colorFromUid)
{
    OBJ();
    set_str(&o->uid, uid);
    if (colorFromUid) bputs(&o->body, "  color_from_uid 1\n");
}
API void VLIBSetRevitId(int32_t id) { OBJ(); o->revit = id; o->has_revit = 1; }
API void VLIBSetComponentType(uint8_t type) { OBJ(); o->type = type; o->type_set = 1; }
API void VLIBSetDocument(uint32_t id) { OBJ(); o->doc = id; }
API void VLIBSetWorkset(uint32_t id) { OBJ(); o->ws = id; }
API void VLIBSetLevels(uint32_t bottom, uint32_t top) { OBJ(); o->lbot = bottom; o->ltop = top; }
API void VLIBSetLevel(uint32_t level) { OBJ(); o->lbot = level; o->ltop = 0; }
API void VLIBSetCoreMaterial(uint32_t id) { OBJ(); o->core = id; }
API void VLIBSetSurfaceMaterial(uint32_t id) { OBJ(); o->surf = id; }
API void VLIBSetFamily(uint32_t id) { OBJ(); o->family = id; }
API void VLIBSetComponentContainer(uint32_t id) { OBJ(); o->container = id; }
API void VLIBSetAxisRotationAngle(double angle) { OBJ(); emit(&o->body, "  rotation_angle %g\n", angle); }
API void VLIBSetOnmiClass(const u16 *name, const u16 *number)
{
    OBJ();
    emit(&o->body, "  omniclass name=%Q number=%Q\n", name, number);
}

static void set_systems(Obj *o, int32_t count, const uint32_t *ids)
{
    bfree(&o->sys);
    for (int i = 0; ids && i < count; i++) emit(&o->sys, " %q", ref_name(ids[i], E_SYSTEM));
}
API void VLIBSetSystems(int32_t count, const uint32_t *ids) { OBJ(); set_systems(o, count, ids); }

/* ------------------------------------------------------------------------ parameters */

/* "  param <name> = " then the value, then " <unit> group=<group> id=<definition id>" */
static Buf *param_head(uint32_t pid, const char *fn)
{
    Buf *b = NULL;
    if (S.sp > 0 && S.stack[S.sp - 1].it == IT_FAM) { /* an innermost open family */
        b = &S.ents.a[S.stack[S.sp - 1].ent].text;
    } else {
        Obj *o = cur_obj(fn);
        if (o) b = &o->body;
    }
    if (b) emit(b, "  param %q = ", ref_name(pid, E_PARAM));
    return b;
}

static void param_tail(Buf *b, uint32_t pid, const char *unit)
{
    Ent *e = ent_of(pid, E_PARAM);
    emit(b, " %s group=%q id=%u\n", unit, e ? e->group : "", pid);
}

API void VLIBAddParameterText(uint32_t pid, const u16 *value)
{
    Buf *b = param_head(pid, __func__);
    if (!b) return;
    emit(b, "%Q", value);
    param_tail(b, pid, "Text");
}

API void VLIBAddParameterDouble(uint32_t pid, double value, int16_t unit)
{
    Buf *b = param_head(pid, __func__);
    if (!b) return;
    emit(b, "%g", value);
    param_tail(b, pid, UNIT(unit));
}

API void VLIBAddParameterInteger(uint32_t pid, int32_t value)
{
    Buf *b = param_head(pid, __func__);
    if (!b) return;
    emit(b, "%d", value);
    param_tail(b, pid, "Integer");
}

/* ------------------------------------------------------------------------ geometry */

/* bounding box of n points; xyz points at the first point's x, stride = bytes per point */
static void bbox(const double *xyz, long n, size_t stride, VECTOR3D *mn, VECTOR3D *mx)
{
    VECTOR3D z = {0, 0, 0};
    *mn = *mx = z;
    for (long i = 0; i < n; i++) {
        const double *p = (const double *)(const void *)((const char *)xyz + (size_t)i * stride);
        if (i == 0 || p[0] < mn->x) mn->x = p[0];
        if (i == 0 || p[1] < mn->y) mn->y = p[1];
        if (i == 0 || p[2] < mn->z) mn->z = p[2];
        if (i == 0 || p[0] > mx->x) mx->x = p[0];
        if (i == 0 || p[1] > mx->y) mx->y = p[1];
        if (i == 0 || p[2] > mx->z) mx->z = p[2];
    }
}

static void points_lines(Buf *b, int32_t n, const VECTOR3D *p)
{
    for (int i = 0; p && i < n; i++) emit(b, "  p %g %g %g\n", p[i].x, p[i].y, p[i].z);
}

static void point_list(Buf *b, const char *role, int32_t n, const VECTOR3D *p)
{
    emit(b, "  points role=%s count=%d\n", role, p && n > 0 ? n : 0);
    points_lines(b, n, p);
}

API void VLIBAddTriangleMesh(int32_t nv, const VECTOR3D *v, int32_t ni, const uint32_t *ix,
                             VECTOR4D color, BOOL32 solid)
{
    OBJ();
    if (nv < 0 || !v) nv = 0;
    if (ni < 0 || !ix) ni = 0;
    if (ni % 3) warnf("%s: index count %d is not a multiple of 3", __func__, ni);
    int nt = ni / 3;
    VECTOR3D mn, mx;
    bbox(v ? &v->x : NULL, nv, sizeof *v, &mn, &mx);
    Buf *b = &o->body;
    emit(b, "  mesh vertices=%d triangles=%d min=%v max=%v", nv, nt, mn, mx);
    bprintf(b, " color=%.6g,%.6g,%.6g,%.6g solid=%d\n", color.x, color.y, color.z, color.w, !!solid);
    for (int i = 0; i < nv; i++) emit(b, "  v %g %g %g\n", v[i].x, v[i].y, v[i].z);
    for (int i = 0; i < nt; i++) emit(b, "  t %u %u %u\n", ix[3 * i], ix[3 * i + 1], ix[3 * i + 2]);
    S.n_meshes++;
    S.n_triangles += nt;
}

API uint32_t VLIBBeginGeneral(VECTOR3D xAxis, VECTOR3D yAxis, VECTOR3D zAxis, VECTOR3D origin,
                              double scale, BOOL32 mirrorX, BOOL32 mirrorY, const u16 *name,
                              const u16 *geometryName, const u16 *comments, const u16 *mark,
                              const u16 *description, int32_t categoryId, uint32_t worksetId,
                              uint32_t documentId, int32_t systemCount, const uint32_t *systemIds)
{
    uint32_t id;
    Obj *o = obj_open(K_GENERAL, categoryId >= 0 && categoryId < 256 ? categoryId : 2, 1, &id);
    if (!o) return id;
    set_str(&o->name, name);
    set_str(&o->geom, geometryName);
    set_str(&o->comments, comments);
    set_str(&o->mark, mark);
    set_str(&o->desc, description);
    o->ws = worksetId;
    o->doc = documentId;
    set_systems(o, systemCount, systemIds);
    emit(&o->body, "  transform x_axis=%v y_axis=%v z_axis=%v origin=%v scale=%g mirror_x=%b"
         " mirror_y=%b\n", xAxis, yAxis, zAxis, origin, scale, mirrorX, mirrorY);
    return id;
}
API void VLIBEndGeneral(void) { END_OBJ(K_GENERAL, K_GENERAL); }

API uint32_t VLIBBeginComponent(uint8_t type) { return obj_begin(K_COMPONENT, type, 1); }
API void VLIBEndComponent(void) { END_OBJ(K_COMPONENT, K_COMPONENT); }

#define KIND(k) Obj *o = cur_kind(__func__, (k)); if (!o) return; Buf *b = &o->body

API uint32_t VLIBBeginWall(void) { return obj_begin(K_WALL, kKindType[K_WALL], 0); }
API void VLIBSetWallPoints(int32_t n, const VECTOR3D *top, const VECTOR3D *bottom)
{
    KIND(K_WALL);
    point_list(b, "wall_top", n, top);
    point_list(b, "wall_bottom", n, bottom);
}
API void VLIBSetWallCrossSection(double thickness) { KIND(K_WALL); emit(b, "  wall_thickness %g\n", thickness); }
API void VLIBSetWallCreationNormal(VECTOR3D normal) { KIND(K_WALL); emit(b, "  wall_creation_normal %v\n", normal); }
API void VLIBEndWall(void) { END_OBJ(K_WALL, K_WALL); }

API uint32_t VLIBBeginColumn(void) { return obj_begin(K_COLUMN, kKindType[K_COLUMN], 0); }
API void VLIBSetColumnEndPoints(VECTOR3D top, VECTOR3D bottom)
{
    KIND(K_COLUMN);
    emit(b, "  column_ends top=%v bottom=%v\n", top, bottom);
}
API void VLIBEndColumn(void) { END_OBJ(K_COLUMN, K_COLUMN); }

API uint32_t VLIBBeginBeam(void) { return obj_begin(K_BEAM, kKindType[K_BEAM], 0); }
API void VLIBSetBeamPoints(int32_t n, const VECTOR3D *p) { KIND(K_BEAM); point_list(b, "beam_axis", n, p); }
API void VLIBEndBeam(void) { END_OBJ(K_BEAM, K_BEAM); }

API uint32_t VLIBBeginFloor(void) { return obj_begin(K_FLOOR, kKindType[K_FLOOR], 0); }
API void VLIBSetFloorNormal(VECTOR3D n) { KIND(K_FLOOR); emit(b, "  floor_normal %v\n", n); }
API void VLIBEndFloor(void) { END_OBJ(K_FLOOR, K_FLOOR); }

API uint32_t VLIBBeginCircularExtrusion(void) { return obj_begin(K_CIRCEXT, kKindType[K_CIRCEXT], 0); }
API void VLIBAddCircularExtrusionPath(double diameter, double thickness, int32_t n,
                                      const VECTOR3D *p)
{
    KIND(K_CIRCEXT);
    emit(b, "  path diameter=%g thickness=%g points=%d\n", diameter, thickness, p && n > 0 ? n : 0);
    points_lines(b, n, p);
}
API void VLIBEndCircularExtrusion(void) { END_OBJ(K_CIRCEXT, K_CIRCEXT); }

API uint32_t VLIBBeginGridLine(void) { return obj_begin(K_GRID, kKindType[K_GRID], 0); }
API void VLIBSetGridLineEndPoints(VECTOR3D p0, VECTOR3D p1, uint32_t color)
{
    KIND(K_GRID);
    emit(b, "  grid_line p0=%v p1=%v color=%c\n", p0, p1, color);
}
API void VLIBEndGridLine(void) { END_OBJ(K_GRID, K_GRID); }

API uint32_t VLIBPointCloudBegin(void) { return obj_begin(K_POINTCLOUD, kKindType[K_POINTCLOUD], 0); }
API void VLIBPointCloudSetPoints(uint32_t n, const VECTOR3DC *p)
{
    KIND(K_POINTCLOUD);
    if (!p) n = 0;
    VECTOR3D mn, mx;
    bbox(p ? &p->x : NULL, (long)n, sizeof *p, &mn, &mx);
    emit(b, "  point_cloud points=%u min=%v max=%v\n", n, mn, mx);
    for (uint32_t i = 0; i < n && i < 8; i++) /* a few samples */
        emit(b, "  pc %g %g %g color=%c\n", p[i].x, p[i].y, p[i].z, (uint32_t)p[i].color);
}
API void VLIBPointCloudEnd(void) { END_OBJ(K_POINTCLOUD, K_POINTCLOUD); }

/* ---------------------------------------------------------------------------- loads */

API uint32_t VLIBBeginLoad(uint32_t loadCaseId, BOOL32 isReaction)
{
    uint32_t id;
    Obj *o = obj_open(K_LOAD, kKindType[K_LOAD], 0, &id);
    if (o)
        emit(&o->body, "  load case=%q case_id=%u reaction=%b\n",
             loadCaseId ? ref_name(loadCaseId, E_LOADCASE) : "", loadCaseId, isReaction);
    return id;
}

/* the load's type follows the first Set call unless VLIBSetComponentType gave one */
#define LOAD(t) KIND(K_LOAD); if (!o->type_set) o->type = (t)

API void VLIBSetAreaLoadBoundary(int32_t n, const VECTOR3D *p) { LOAD(45); point_list(b, "area_load_boundary", n, p); }
API void VLIBSetPointLoad(VECTOR3D point, VECTOR3D force, VECTOR3D moment)
{
    LOAD(43);
    emit(b, "  point_load point=%v force=%v moment=%v\n", point, force, moment);
}
API void VLIBSetLineLoad(VECTOR3D p0, VECTOR3D f0, VECTOR3D m0, VECTOR3D p1, VECTOR3D f1,
                         VECTOR3D m1)
{
    LOAD(44);
    emit(b, "  line_load p0=%v f0=%v m0=%v p1=%v f1=%v m1=%v\n", p0, f0, m0, p1, f1, m1);
}
API void VLIBSetUniformAreaLoad(VECTOR3D force, VECTOR3D moment)
{
    LOAD(45);
    emit(b, "  uniform_area_load force=%v moment=%v\n", force, moment);
}
API void VLIBSetNonUniformAreaLoad(VECTOR3D p0, VECTOR3D f0, VECTOR3D m0, VECTOR3D p1,
                                   VECTOR3D f1, VECTOR3D m1, VECTOR3D p2, VECTOR3D f2, VECTOR3D m2)
{
    LOAD(45);
    emit(b, "  nonuniform_area_load p0=%v f0=%v m0=%v p1=%v f1=%v m1=%v p2=%v f2=%v m2=%v\n",
         p0, f0, m0, p1, f1, m1, p2, f2, m2);
}
API void VLIBEndLoad(void) { END_OBJ(K_LOAD, K_LOAD); }

/* -------------------------------------------------------------------- line drawings */

API uint32_t VLIBBeginGeneralLineDrawing(void) { return obj_begin(K_GENLINES, kKindType[K_GENLINES], 0); }
API uint32_t VLIBBeginCADLineDrawing(uint32_t containerId)
{
    uint32_t id;
    Obj *o = obj_open(K_CADLINES, kKindType[K_CADLINES], 0, &id);
    if (o) o->container = containerId;
    return id;
}

API void VLIBAddLineDrawingSegment(VECTOR3D p0, VECTOR3D p1, uint32_t color)
{
    KIND(K_GENLINES);
    emit(b, "  segment p0=%v p1=%v color=%c\n", p0, p1, color);
}
API void VLIBAddLineDrawingArc(VECTOR3D center, double radius, VECTOR3D xAxis, VECTOR3D yAxis,
                               double start, double end, uint32_t color)
{
    KIND(K_GENLINES);
    emit(b, "  arc center=%v radius=%g x_axis=%v y_axis=%v start=%g end=%g color=%c\n", center,
         radius, xAxis, yAxis, start, end, color);
}
API void VLIBAddLineDrawingCircle(VECTOR3D center, double radius, VECTOR3D normal, uint32_t color)
{
    KIND(K_GENLINES);
    emit(b, "  circle center=%v radius=%g normal=%v color=%c\n", center, radius, normal, color);
}
API void VLIBAddLineDrawingEllipseArc(VECTOR3D center, double rx, double ry, VECTOR3D xAxis,
                                      VECTOR3D yAxis, double start, double end, uint32_t color)
{
    KIND(K_GENLINES);
    emit(b, "  ellipse_arc center=%v radius_x=%g radius_y=%g x_axis=%v y_axis=%v start=%g end=%g"
         " color=%c\n", center, rx, ry, xAxis, yAxis, start, end, color);
}
API void VLIBAddLineDrawingEllipse(VECTOR3D center, double rx, double ry, VECTOR3D xAxis,
                                   VECTOR3D yAxis, uint32_t color)
{
    KIND(K_GENLINES);
    emit(b, "  ellipse center=%v radius_x=%g radius_y=%g x_axis=%v y_axis=%v color=%c\n", center,
         rx, ry, xAxis, yAxis, color);
}
API void VLIBAddLineDrawingNURBSCurve(int32_t n, const VECTOR3D *points, const double *weights,
                                      int32_t degree, BOOL32 closed, BOOL32 cyclic,
                                      int32_t knotCount, const double *knots, uint32_t color)
{
    KIND(K_GENLINES);
    if (!points || n < 0) n = 0;
    if (!knots || knotCount < 0) knotCount = 0;
    emit(b, "  nurbs points=%d degree=%d closed=%b cyclic=%b knots=%d color=%c\n", n, degree,
         closed, cyclic, knotCount, color);
    for (int i = 0; i < n; i++)
        emit(b, "  p %g %g %g weight=%g\n", points[i].x, points[i].y, points[i].z,
             weights ? weights[i] : 1.0);
    if (knotCount) {
        bputs(b, "  knot_values");
        for (int i = 0; i < knotCount; i++) emit(b, " %g", knots[i]);
        bputs(b, "\n");
    }
}
API void VLIBAddLineDrawingHermiteSpline(int32_t n, const VECTOR3D *pos, const VECTOR3D *tan,
                                         uint32_t color)
{
    KIND(K_GENLINES);
    if (!pos || n < 0) n = 0;
    emit(b, "  hermite points=%d color=%c\n", n, color);
    for (int i = 0; i < n; i++) {
        emit(b, "  p %g %g %g", pos[i].x, pos[i].y, pos[i].z);
        if (tan) emit(b, " tangent=%v", tan[i]);
        bputs(b, "\n");
    }
}
API void VLIBEndLineDrawing(void) { END_OBJ(K_GENLINES, K_CADLINES); }

/* ---------------------------------------------------------------------- annotations */

API uint32_t VLIBBeginMarkup3D(uint8_t type) { return obj_begin(K_MARKUP, type, 1); }
API void VLIBSetMarkup3DTextNote(const u16 *note, double width, double height, VECTOR3D origin,
                                 VECTOR3D baseDir, VECTOR3D upDir, uint8_t alignment,
                                 uint32_t color, BOOL32 hasLeader, VECTOR3D leaderElbow,
                                 VECTOR3D leaderEnd)
{
    KIND(K_MARKUP);
    emit(b, "  text_note text=%Q width=%g height=%g origin=%v base_dir=%v up_dir=%v alignment=%s"
         " color=%c leader=%b", note, width, height, origin, baseDir, upDir,
         ename(kAlign, AL_COUNT, alignment), color, hasLeader);
    if (hasLeader) emit(b, " leader_elbow=%v leader_end=%v", leaderElbow, leaderEnd);
    bputs(b, "\n");
}
API void VLIBSetMarkup3DPointToPointDimension(VECTOR3D start, VECTOR3D end, uint32_t color)
{
    KIND(K_MARKUP);
    emit(b, "  dimension start=%v end=%v color=%c\n", start, end, color);
}
API void VLIBEndMarkup3D(void) { END_OBJ(K_MARKUP, K_MARKUP); }

static void line_list(Buf *b, int32_t nv, const VECTOR3D *v, int32_t ni, const int32_t *ix)
{
    if (!v || nv < 0) nv = 0;
    if (!ix || ni < 0) ni = 0;
    emit(b, "  lines vertices=%d indices=%d\n", nv, ni);
    for (int i = 0; i < nv; i++) emit(b, "  v %g %g %g\n", v[i].x, v[i].y, v[i].z);
    for (int i = 0; i + 1 < ni; i += 2) emit(b, "  l %d %d\n", ix[i], ix[i + 1]);
}

API uint32_t VLIBBeginRevisionCloud(void) { return obj_begin(K_REVCLOUD, kKindType[K_REVCLOUD], 0); }
API void VLIBSetRevisionCloudLines(int32_t nv, const VECTOR3D *v, int32_t ni, const int32_t *ix)
{
    KIND(K_REVCLOUD);
    line_list(b, nv, v, ni, ix);
}
API void VLIBEndRevisionCloud(void) { END_OBJ(K_REVCLOUD, K_REVCLOUD); }

API uint32_t VLIBBeginBox(void) { return obj_begin(K_BOX, kKindType[K_BOX], 0); }
API void VLIBSetBoxLines(int32_t nv, const VECTOR3D *v, int32_t ni, const int32_t *ix)
{
    KIND(K_BOX);
    line_list(b, nv, v, ni, ix);
}
API void VLIBEndBox(void) { END_OBJ(K_BOX, K_BOX); }

/* ---------------------------------------------------------------------------- views */

API uint32_t VLIBBeginView(const u16 *uid)
{
    uint32_t id;
    Obj *o = obj_open(K_VIEW, 0, 0, &id);
    if (o) set_str(&o->uid, uid);
    return id;
}

API void VLIBSetViewCamera(VECTOR3D origin, VECTOR3D fwd, VECTOR3D right, VECTOR3D up,
                           BOOL32 perspective, double scale)
{
    KIND(K_VIEW);
    emit(b, "  view_type %s\n  camera origin=%v forward=%v right=%v up=%v perspective=%b"
         " scale=%g\n", perspective ? "Perspective" : "Orthographic", origin, fwd, right, up,
         perspective, scale);
}

API void VLIBAddViewClipPlane(VECTOR3D origin, VECTOR3D direction)
{
    KIND(K_VIEW);
    emit(b, "  clip_plane origin=%v direction=%v\n", origin, direction);
}

API uint32_t VLIBSetViewObjects(int32_t n, const uint32_t *ids)
{
    Obj *o = cur_kind(__func__, K_VIEW);
    if (!o) return 0;
    if (!ids || n < 0) n = 0;
    Buf known = {0}, unknown = {0};
    int nk = 0;
    for (int i = 0; i < n; i++) {
        int ok = id_kind(ids[i]) == E_OBJECT;
        Buf *b = ok ? &known : &unknown;
        bprintf(b, "%s%u", b->n ? "," : "", ids[i]);
        nk += ok;
    }
    emit(&o->body, "  objects count=%d ids=%s", n, known.n ? known.s : "");
    if (unknown.n) emit(&o->body, " unknown_ids=%s", unknown.s);
    bputs(&o->body, "\n");
    bfree(&known);
    bfree(&unknown);
    return (uint32_t)nk;
}

API void VLIBEndView(void) { END_OBJ(K_VIEW, K_VIEW); }

/* ============================================================================ import */

typedef DA(VECTOR3D) Pts;
typedef struct {
    int type; /* 0 triangle mesh, 1 profile extrusion, 2 circular path */
    Pts v;    /* mesh vertices or path points */
    DA(uint32_t) ix;
    DA(Pts) loops;
    double thickness, radius;
    VECTOR3D dir;
} IGeom;
typedef struct {
    u16 *name, *group, *text;
    int16_t unit;
    double d;
    int32_t i;
    kUniqueId uid;
} IParam;
typedef DA(IParam) IParams;
typedef struct {
    int valid;
    u16 *name;
    uint8_t type;
    kUniqueId uid;
    DA(IGeom) geo;
    IParams par;
} IComp;
typedef struct { u16 *name; kUniqueId uid; IParams par; } IFam;
typedef struct {
    u16 *name, *reporter, *assignee, *summary, *created, *due, *uid, *comments;
    int32_t number;
    uint8_t severity, status;
    DA(kUniqueId) obj;
} IIssue;
typedef struct { u16 *name, *type, *category, *comments; DA(IIssue) iss; } IOp;

static struct {
    DA(IComp) comp;
    DA(IFam) fam;
    DA(IOp) op;
} I;

static void params_free(IParams *p)
{
    for (int i = 0; i < p->n; i++) {
        free(p->a[i].name);
        free(p->a[i].group);
        free(p->a[i].text);
    }
    DA_FREE(*p);
}

static void import_clear(void)
{
    for (int c = 0; c < I.comp.n; c++) {
        IComp *x = &I.comp.a[c];
        for (int g = 0; g < x->geo.n; g++) {
            IGeom *y = &x->geo.a[g];
            DA_FREE(y->v);
            DA_FREE(y->ix);
            for (int l = 0; l < y->loops.n; l++) DA_FREE(y->loops.a[l]);
            DA_FREE(y->loops);
        }
        DA_FREE(x->geo);
        params_free(&x->par);
        free(x->name);
    }
    DA_FREE(I.comp);
    for (int f = 0; f < I.fam.n; f++) {
        params_free(&I.fam.a[f].par);
        free(I.fam.a[f].name);
    }
    DA_FREE(I.fam);
    for (int o = 0; o < I.op.n; o++) {
        IOp *x = &I.op.a[o];
        for (int i = 0; i < x->iss.n; i++) {
            IIssue *y = &x->iss.a[i];
            u16 *s[] = {y->name, y->reporter, y->assignee, y->summary, y->created, y->due,
                        y->uid, y->comments};
            for (size_t k = 0; k < sizeof s / sizeof s[0]; k++) free(s[k]);
            DA_FREE(y->obj);
        }
        DA_FREE(x->iss);
        free(x->name);
        free(x->type);
        free(x->category);
        free(x->comments);
    }
    DA_FREE(I.op);
}

/* ------------------------------------------------------------------ line tokenizer */

typedef struct { const char *key, *val; int quoted; } Tok;
#define MAX_TOK 64

static char *unquote(char **pp) /* *pp at the opening quote; unescapes in place */
{
    char *r = *pp + 1, *w = *pp, *start = *pp;
    while (*r && *r != '"') {
        char c = *r++;
        *w++ = c == '\\' && *r ? unesc(*r++) : c;
    }
    if (*r == '"') r++;
    *w = 0;
    *pp = r;
    return start;
}

static int tokenize(char *p, Tok *t)
{
    int n = 0;
    while (n < MAX_TOK) {
        while (isspace((unsigned char)*p)) p++;
        if (!*p || *p == '#') break;
        Tok *k = &t[n++];
        k->key = NULL;
        k->quoted = 0;
        if (*p == '"') {
            k->quoted = 1;
            k->val = unquote(&p);
            continue;
        }
        char *start = p;
        while (*p && !isspace((unsigned char)*p) && *p != '=') p++;
        if (*p == '=' && p > start) {
            *p++ = 0;
            k->key = start;
            if (*p == '"') {
                k->quoted = 1;
                k->val = unquote(&p);
            } else {
                k->val = p;
                while (*p && !isspace((unsigned char)*p)) p++;
                if (*p) *p++ = 0;
            }
        } else {
            while (*p && !isspace((unsigned char)*p)) p++;
            if (*p) *p++ = 0;
            k->val = start;
        }
    }
    return n;
}

static const Tok *tk(const Tok *t, int n, const char *key)
{
    for (int i = 0; i < n; i++)
        if (t[i].key && !strcasecmp(t[i].key, key)) return &t[i];
    return NULL;
}
static const char *tv(const Tok *t, int n, const char *key, const char *dflt)
{
    const Tok *k = tk(t, n, key);
    return k ? k->val : dflt;
}
static const Tok *tpos(const Tok *t, int n, int i) /* i-th positional token (0 = keyword) */
{
    for (int k = 0; k < n; k++)
        if (!t[k].key && i-- == 0) return &t[k];
    return NULL;
}
static const char *tposv(const Tok *t, int n, int i, const char *dflt)
{
    const Tok *k = tpos(t, n, i);
    return k ? k->val : dflt;
}

/* a value given either as key=value or as the first word after the keyword */
static const char *attr_or_pos(const Tok *t, int n, const char *key)
{
    const char *v = tv(t, n, key, NULL);
    return v ? v : tposv(t, n, 1, NULL);
}

static VECTOR3D parse_vec(const char *s)
{
    VECTOR3D v = {0, 0, 0};
    char *e;
    if (!s) return v;
    v.x = strtod(s, &e);
    if (*e == ',') v.y = strtod(e + 1, &e);
    if (*e == ',') v.z = strtod(e + 1, &e);
    return v;
}

static int is_number(const char *s, int integer)
{
    char *e;
    if (!s || !*s) return 0;
    if (integer) strtoll(s, &e, 10);
    else strtod(s, &e);
    return *e == 0;
}

/* ---------------------------------------------------------------------- the parser */

static void parse_param(IParams *ps, const Tok *t, int n)
{
    /* param NAME = VALUE [UNIT] [group=..] [uid=..]   or   param name=.. value=.. unit=.. */
    const Tok *name = tk(t, n, "name"), *val = tk(t, n, "value");
    const char *unit = tv(t, n, "unit", NULL);
    int pos = 1;
    if (!name) name = tpos(t, n, pos++);
    if (!val) {
        const Tok *eq = tpos(t, n, pos);
        if (eq && !eq->quoted && !strcmp(eq->val, "=")) pos++;
        val = tpos(t, n, pos++);
    }
    if (!unit) unit = tposv(t, n, pos, NULL);
    if (!name) { warnf("import: param without a name"); return; }
    const char *v = val ? val->val : "";
    int u = unit ? elookup(kUnit, UT_COUNT, unit) : -1;
    if (u < 0 || u >= UT_COUNT)
        u = (val && val->quoted) || !is_number(v, 0) ? 960 : is_number(v, 1) ? 959 : 961;
    IParam *p = DA_NEW(*ps);
    p->name = u16dup(name->val);
    const char *group = tv(t, n, "group", "");
    p->group = u16dup(group);
    p->text = u16dup(v);
    p->unit = (int16_t)u;
    p->d = strtod(v, NULL);
    p->i = u == 959 ? (int32_t)strtol(v, NULL, 10) : (int32_t)(p->d < 0 ? p->d - 0.5 : p->d + 0.5);
    const char *uid = tv(t, n, "uid", NULL);
    if (uid && *uid) {
        p->uid = uid_from_text(uid);
    } else {
        Buf b = {0};
        bprintf(&b, "parameter:%s/%s", group, name->val);
        p->uid = hashed_uid(b.s, 1 /* eResourceType.Parameter */, 2);
        bfree(&b);
    }
}

static IOp *op_new(const char *name, const char *type, const char *category,
                   const char *comments)
{
    IOp *o = DA_NEW(I.op);
    o->name = u16dup(name);
    o->type = u16dup(type);
    o->category = u16dup(category);
    o->comments = u16dup(comments);
    return o;
}

enum { B_NONE, B_COMP, B_FAM, B_SKIP };
enum { T_NONE, T_MESH, T_PATH, T_LOOP };

static int import_file(FILE *f)
{
    char *line = NULL;
    size_t cap = 0;
    Tok t[MAX_TOK];
    int blk = B_NONE, target = T_NONE, content = 0;
    for (int first = 1; getline(&line, &cap, f) >= 0; first = 0) {
        int bom = first && !strncmp(line, "\xEF\xBB\xBF", 3); /* UTF-8 byte order mark */
        int n = tokenize(line + (bom ? 3 : 0), t);
        if (n == 0) continue;
        content = 1;
        if (t[0].key || t[0].quoted) continue;
        const char *kw = t[0].val;
        if (blk == B_SKIP) {
            if (!strcmp(kw, "end")) blk = B_NONE;
            continue;
        }
        IComp *c = blk == B_COMP ? &I.comp.a[I.comp.n - 1] : NULL;
        if (!strcmp(kw, "end")) {
            blk = B_NONE;
        } else if (!strcmp(kw, "component")) {
            c = DA_NEW(I.comp);
            blk = B_COMP;
            target = T_NONE;
            c->type = emember(kCompType, CT_COUNT, tv(t, n, "type", NULL));
            c->name = u16dup(tv(t, n, "name", ""));
            c->uid = uid_from_text(tv(t, n, "uid", ""));
            c->valid = strcmp(tv(t, n, "valid", "1"), "0") != 0;
        } else if (!strcmp(kw, "family") && blk != B_COMP) { /* in a component: a reference */
            IFam *fm = DA_NEW(I.fam);
            blk = B_FAM;
            fm->name = u16dup(tv(t, n, "name", ""));
            fm->uid = uid_from_text(tv(t, n, "uid", ""));
        } else if (!strcmp(kw, "view") && blk != B_COMP) {
            blk = B_SKIP;
        } else if (!strcmp(kw, "operation")) {
            blk = B_NONE;
            op_new(tv(t, n, "name", ""), tv(t, n, "type", ""), tv(t, n, "category", ""),
                   tv(t, n, "comments", ""));
        } else if (!strcmp(kw, "issue")) {
            blk = B_NONE;
            IOp *o = I.op.n ? &I.op.a[I.op.n - 1] : op_new("Other", "", "", "");
            IIssue *s = DA_NEW(o->iss);
            s->number = (int32_t)strtol(tv(t, n, "number", "0"), NULL, 10);
            s->name = u16dup(tv(t, n, "name", ""));
            s->severity = emember(kSeverity, SV_COUNT, tv(t, n, "severity", "0"));
            s->status = emember(kStatus, IS_COUNT, tv(t, n, "status", "0"));
            const char *uid = tv(t, n, "uid", "");
            Buf b = {0};
            if (!*uid) bprintf(&b, "ISSUE-%d-%d", I.op.n, o->iss.n);
            s->uid = u16dup(*uid ? uid : b.s);
            bfree(&b);
            s->reporter = u16dup(tv(t, n, "reporter", ""));
            s->assignee = u16dup(tv(t, n, "assignee", ""));
            s->summary = u16dup(tv(t, n, "summary", ""));
            s->created = u16dup(tv(t, n, "created", tv(t, n, "creation_date", "")));
            s->due = u16dup(tv(t, n, "due", tv(t, n, "due_date", "")));
            s->comments = u16dup(tv(t, n, "comments", ""));
        } else if (!strcmp(kw, "object") && blk == B_NONE) {
            IOp *o = I.op.n ? &I.op.a[I.op.n - 1] : NULL;
            if (!o || o->iss.n == 0) { warnf("import: object line without an issue"); continue; }
            kUniqueId u = uid_from_text(attr_or_pos(t, n, "uid"));
            if (memcmp(&u, &ZERO_ID, sizeof u) != 0) DA_PUSH(o->iss.a[o->iss.n - 1].obj, u);
        } else if (blk == B_FAM) {
            IFam *fm = &I.fam.a[I.fam.n - 1];
            if (!strcmp(kw, "param")) parse_param(&fm->par, t, n);
            else if (!strcmp(kw, "name")) { free(fm->name); fm->name = u16dup(attr_or_pos(t, n, "name")); }
            else if (!strcmp(kw, "uid")) fm->uid = uid_from_text(attr_or_pos(t, n, "uid"));
        } else if (blk == B_COMP) {
            IGeom *g = c->geo.n ? &c->geo.a[c->geo.n - 1] : NULL;
            if (!strcmp(kw, "v") || !strcmp(kw, "t") || !strcmp(kw, "p")) {
                const char *a = tposv(t, n, 1, "0"), *b2 = tposv(t, n, 2, "0"), *c3 = tposv(t, n, 3, "0");
                VECTOR3D v = {strtod(a, NULL), strtod(b2, NULL), strtod(c3, NULL)};
                if (kw[0] == 't' && target == T_MESH) {
                    DA_PUSH(g->ix, (uint32_t)strtoul(a, NULL, 10));
                    DA_PUSH(g->ix, (uint32_t)strtoul(b2, NULL, 10));
                    DA_PUSH(g->ix, (uint32_t)strtoul(c3, NULL, 10));
                } else if ((kw[0] == 'v' && target == T_MESH) || (kw[0] == 'p' && target == T_PATH)) {
                    DA_PUSH(g->v, v);
                } else if (kw[0] == 'p' && target == T_LOOP) {
                    DA_PUSH(g->loops.a[g->loops.n - 1], v);
                }
                continue;
            }
            target = T_NONE;
            if (!strcmp(kw, "name")) {
                free(c->name);
                c->name = u16dup(attr_or_pos(t, n, "name"));
            } else if (!strcmp(kw, "uid")) {
                c->uid = uid_from_text(attr_or_pos(t, n, "uid"));
            } else if (!strcmp(kw, "type")) {
                c->type = emember(kCompType, CT_COUNT, attr_or_pos(t, n, "type"));
            } else if (!strcmp(kw, "param")) {
                parse_param(&c->par, t, n);
            } else if (!strcmp(kw, "mesh")) {
                DA_NEW(c->geo)->type = 0;
                target = T_MESH;
            } else if (!strcmp(kw, "path")) {
                g = DA_NEW(c->geo);
                g->type = 2;
                const char *d = tv(t, n, "diameter", NULL);
                g->radius = d ? strtod(d, NULL) / 2 : strtod(tv(t, n, "radius", "0"), NULL);
                g->thickness = strtod(tv(t, n, "thickness", "0"), NULL);
                target = T_PATH;
            } else if (!strcmp(kw, "extrusion")) {
                g = DA_NEW(c->geo);
                g->type = 1;
                g->thickness = strtod(tv(t, n, "thickness", tv(t, n, "depth", "0")), NULL);
                g->dir = parse_vec(tv(t, n, "direction", "0,0,1"));
            } else if (!strcmp(kw, "loop")) {
                if (g && g->type == 1) {
                    DA_NEW(g->loops);
                    target = T_LOOP;
                } else {
                    warnf("import: loop outside an extrusion");
                }
            }
        }
    }
    free(line);
    /* drop triangles that name missing vertices */
    for (int ci = 0; ci < I.comp.n; ci++)
        for (int gi = 0; gi < I.comp.a[ci].geo.n; gi++) {
            IGeom *g = &I.comp.a[ci].geo.a[gi];
            int w = 0;
            for (int k = 0; k + 2 < g->ix.n; k += 3) {
                uint32_t *x = &g->ix.a[k];
                if (x[0] >= (uint32_t)g->v.n || x[1] >= (uint32_t)g->v.n || x[2] >= (uint32_t)g->v.n) {
                    warnf("import: dropped a triangle with a missing vertex");
                    continue;
                }
                memmove(&g->ix.a[w], x, 3 * sizeof *x);
                w += 3;
            }
            g->ix.n = w;
        }
    return content;
}

API BOOL32 VLIBBeginImport(const u16 *file)
{
    import_clear();
    char *path = u8dup(file);
    FILE *f = *path ? fopen(path, "r") : NULL;
    if (!f && *path && path[0] != '/') {
        char *alt = stub_path(path);
        f = fopen(alt, "r");
        free(alt);
    }
    if (!f) {
        warnf("VLIBBeginImport: cannot open \"%s\"", path);
        free(path);
        return 0;
    }
    int content = import_file(f);
    fclose(f);
    if (!content) {
        warnf("VLIBBeginImport: \"%s\" is empty", path);
        import_clear();
    }
    free(path);
    return content;
}

API void VLIBEndImport(void) { import_clear(); }

/* ----------------------------------------------------------------------- getters */

static IComp *icomp(int32_t c) { return c >= 0 && c < I.comp.n ? &I.comp.a[c] : NULL; }
static IGeom *igeom(int32_t c, int32_t g)
{
    IComp *x = icomp(c);
    return x && g >= 0 && g < x->geo.n ? &x->geo.a[g] : NULL;
}
static IParam *iparam_c(int32_t c, int32_t p)
{
    IComp *x = icomp(c);
    return x && p >= 0 && p < x->par.n ? &x->par.a[p] : NULL;
}
static IFam *ifam(int32_t f) { return f >= 0 && f < I.fam.n ? &I.fam.a[f] : NULL; }
static IParam *iparam_f(int32_t f, int32_t p)
{
    IFam *x = ifam(f);
    return x && p >= 0 && p < x->par.n ? &x->par.a[p] : NULL;
}
static IOp *iop(int32_t o) { return o >= 0 && o < I.op.n ? &I.op.a[o] : NULL; }
static IIssue *iissue(int32_t o, int32_t i)
{
    IOp *x = iop(o);
    return x && i >= 0 && i < x->iss.n ? &x->iss.a[i] : NULL;
}
#define S16(p) ((p) ? (const u16 *)(p) : EMPTY16)

API int32_t VLIBGetImportedComponentCount(void) { return I.comp.n; }
API BOOL32 VLIBGetImportedComponentValid(int32_t c) { IComp *x = icomp(c); return x ? x->valid : 0; }
API const u16 *VLIBGetImportedComponentName(int32_t c) { IComp *x = icomp(c); return S16(x ? x->name : NULL); }
API uint8_t VLIBGetImportedComponentType(int32_t c) { IComp *x = icomp(c); return x ? x->type : 0; }
API kUniqueId VLIBGetImportedComponentUniqueId(int32_t c) { IComp *x = icomp(c); return x ? x->uid : ZERO_ID; }
API int32_t VLIBGetImportedComponentGeometryCount(int32_t c) { IComp *x = icomp(c); return x ? x->geo.n : 0; }
API int32_t VLIBGetImportedComponentGeometryType(int32_t c, int32_t g)
{
    IGeom *x = igeom(c, g);
    return x ? x->type : 0;
}
API int32_t VLIBGetImportedComponentGeometryProfileLoopCount(int32_t c, int32_t g)
{
    IGeom *x = igeom(c, g);
    return x ? x->loops.n : 0;
}
API void VLIBGetImportedComponentGeometryProfileLoop(int32_t c, int32_t g, int32_t loop,
                                                     VECTOR3D **v, int32_t *n)
{
    IGeom *x = igeom(c, g);
    Pts *l = x && loop >= 0 && loop < x->loops.n ? &x->loops.a[loop] : NULL;
    if (v) *v = l ? l->a : NULL;
    if (n) *n = l ? l->n : 0;
}
API void VLIBGetImportedComponentGeometryPath(int32_t c, int32_t g, VECTOR3D **v, int32_t *n)
{
    IGeom *x = igeom(c, g);
    int ok = x && x->type == 2;
    if (v) *v = ok ? x->v.a : NULL;
    if (n) *n = ok ? x->v.n : 0;
}
API double VLIBGetImportedComponentGeometryThickness(int32_t c, int32_t g)
{
    IGeom *x = igeom(c, g);
    return x ? x->thickness : 0;
}
API void VLIBGetImportedComponentGeometryDirection(int32_t c, int32_t g, VECTOR3D *d)
{
    IGeom *x = igeom(c, g);
    VECTOR3D z = {0, 0, 0};
    if (d) *d = x ? x->dir : z;
}
API double VLIBGetImportedComponentGeometryCircleRadius(int32_t c, int32_t g)
{
    IGeom *x = igeom(c, g);
    return x ? x->radius : 0;
}
API BOOL32 VLIBGetImportedComponentGeometryMesh(int32_t c, int32_t g, VECTOR3D **v, int32_t *nv,
                                                uint32_t **ix, int32_t *ni)
{
    IGeom *x = igeom(c, g);
    int ok = x && x->type == 0;
    if (v) *v = ok ? x->v.a : NULL;
    if (nv) *nv = ok ? x->v.n : 0;
    if (ix) *ix = ok ? x->ix.a : NULL;
    if (ni) *ni = ok ? x->ix.n : 0;
    return ok;
}

API int32_t VLIBGetImportedComponentParameterCount(int32_t c) { IComp *x = icomp(c); return x ? x->par.n : 0; }
API const u16 *VLIBGetImportedComponentParameterName(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return S16(x ? x->name : NULL); }
API const u16 *VLIBGetImportedComponentParameterGroup(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return S16(x ? x->group : NULL); }
API int16_t VLIBGetImportedComponentParameterUnit(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return x ? x->unit : 0; }
API double VLIBGetImportedComponentParameterDoubleValue(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return x ? x->d : 0; }
API int32_t VLIBGetImportedComponentParameterIntegerValue(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return x ? x->i : 0; }
API const u16 *VLIBGetImportedComponentParameterTextValue(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return S16(x ? x->text : NULL); }
API kUniqueId VLIBGetImportedComponentParameterUniqueId(int32_t c, int32_t p) { IParam *x = iparam_c(c, p); return x ? x->uid : ZERO_ID; }

API int32_t VLIBGetImportedFamilyCount(void) { return I.fam.n; }
API const u16 *VLIBGetImportedFamilyName(int32_t f) { IFam *x = ifam(f); return S16(x ? x->name : NULL); }
API kUniqueId VLIBGetImportedFamilyUniqueId(int32_t f) { IFam *x = ifam(f); return x ? x->uid : ZERO_ID; }
API int32_t VLIBGetImportedFamilyParameterCount(int32_t f) { IFam *x = ifam(f); return x ? x->par.n : 0; }
API const u16 *VLIBGetImportedFamilyParameterName(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return S16(x ? x->name : NULL); }
API const u16 *VLIBGetImportedFamilyParameterGroup(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return S16(x ? x->group : NULL); }
API int16_t VLIBGetImportedFamilyParameterUnit(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return x ? x->unit : 0; }
API double VLIBGetImportedFamilyParameterDoubleValue(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return x ? x->d : 0; }
API int32_t VLIBGetImportedFamilyParameterIntegerValue(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return x ? x->i : 0; }
API const u16 *VLIBGetImportedFamilyParameterTextValue(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return S16(x ? x->text : NULL); }
API kUniqueId VLIBGetImportedFamilyParameterUniqueId(int32_t f, int32_t p) { IParam *x = iparam_f(f, p); return x ? x->uid : ZERO_ID; }

API int32_t VLIBGetImportedOperationCount(void) { return I.op.n; }
API const u16 *VLIBGetImportedOperationName(int32_t o) { IOp *x = iop(o); return S16(x ? x->name : NULL); }
API const u16 *VLIBGetImportedOperationTypeName(int32_t o) { IOp *x = iop(o); return S16(x ? x->type : NULL); }
API const u16 *VLIBGetImportedOperationCategoryName(int32_t o) { IOp *x = iop(o); return S16(x ? x->category : NULL); }
API const u16 *VLIBGetImportedOperationComments(int32_t o) { IOp *x = iop(o); return S16(x ? x->comments : NULL); }
API int32_t VLIBGetImportedOperationIssueCount(int32_t o) { IOp *x = iop(o); return x ? x->iss.n : 0; }
API const u16 *VLIBGetImportedOperationIssueName(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->name : NULL); }
API int32_t VLIBGetImportedOperationIssueNumber(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return x ? x->number : 0; }
API const u16 *VLIBGetImportedOperationIssueReporter(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->reporter : NULL); }
API const u16 *VLIBGetImportedOperationIssueAssignee(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->assignee : NULL); }
API uint8_t VLIBGetImportedOperationIssueSeverity(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return x ? x->severity : 0; }
API uint8_t VLIBGetImportedOperationIssueStatus(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return x ? x->status : 0; }
API const u16 *VLIBGetImportedOperationIssueSummary(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->summary : NULL); }
API const u16 *VLIBGetImportedOperationIssueCreationDate(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->created : NULL); }
API const u16 *VLIBGetImportedOperationIssueDueDate(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->due : NULL); }
API const u16 *VLIBGetImportedOperationIssueUniqueId(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->uid : NULL); }
API const u16 *VLIBGetImportedOperationIssueUserComments(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return S16(x ? x->comments : NULL); }
API int32_t VLIBGetImportedOperationIssueObjectCount(int32_t o, int32_t i) { IIssue *x = iissue(o, i); return x ? x->obj.n : 0; }
API kUniqueId VLIBGetImportedOperationIssueObjectId(int32_t o, int32_t i, int32_t k)
{
    IIssue *x = iissue(o, i);
    return x && k >= 0 && k < x->obj.n ? x->obj.a[k] : ZERO_ID;
}
