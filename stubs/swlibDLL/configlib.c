/*
 * Stand-in for the ConfiglibDLL* part of swlibDLL.dll (007 Services/Configuration/Configlib) and
 * for the NavEngine's configuration store behind it (used by the 008 screens and the 004 utility).
 *
 * The tree of contexts and parameters, with meta info, lives in memory and is loaded from and saved
 * to a plain XML file. Handles are pointers that stay valid for the life of the process.
 * The wrappers in 007 only read and edit existing handles; the managed front end (Config) gets the
 * tree through the ConfiglibDLLConfig_* calls below:
 *   void *ConfiglibDLLConfig_Open(const char *file)   load the store (file NULL or "": the
 *        SWLIB_CONFIG_FILE environment variable; none or missing file: an empty tree); returns the
 *        root context; opening again while open returns the same root
 *   void  ConfiglibDLLConfig_Close(void)              drop the tree (unsaved changes are lost)
 *   int   ConfiglibDLLConfig_Save(const char *file)   NULL or "": the file it was opened from
 *   void *ConfiglibDLLConfig_GetRootContext(void)
 *   void *ConfiglibDLLConfig_GetContextByName(const char *name, void *parent)   parent NULL: root
 *   void *ConfiglibDLLConfig_GetContextByIndex(int index, void *parent)
 *   void *ConfiglibDLLConfig_GetParamByName(const char *name, void *context)
 *   void *ConfiglibDLLConfig_GetParamByIndex(int index, void *context)
 *   void *ConfiglibDLLConfig_AddContext(const char *name, void *parent, void *metaInfo)
 *   void *ConfiglibDLLConfig_AddParam(const char *name, const char *value, void *context, void *metaInfo)
 *   int   ConfiglibDLLConfig_SetParam(void *param, const char *value)
 *   int   ConfiglibDLLConfig_SetParamByName(const char *name, const char *value, void *context)
 *   int   ConfiglibDLLConfig_DeleteContext(void *context)
 *   int   ConfiglibDLLConfig_GetLastError(void)           code of the last call that failed
 *   void *ConfiglibDLLConfig_CreateMetaInfo(int typeId, const char *name)
 *   void *ConfiglibDLLMessage_Create(void)
 * Error codes (Config.ErrorCode): 0 NoError, 1 NotInitialized, 7 ContextExists, 8 NoSuchContext,
 * 12 ParamWrongType, 13 ParamErroneousValue, 14 IllegalAction. Meta info type ids (MetaInfoTypeId):
 * 0 UNDEFINED, 1 BOOL, 2 INTEGER, 3 DOUBLE, 4 STRING, 5 ENUM, 6 LIST, 7 STRUCT, 8 CONTEXT.
 * A parameter value is checked against its meta info: type, Min/Max, MaxLength, strict enum.
 *
 * File: <configuration> holds <metainfo id type name description min max maxlength decimals strict
 * locked list> elements (children <enum value description/> and <field name meta description/>),
 * then the root's <param name value description meta/> and <context name description meta>
 * elements, contexts nesting.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "swlib.h"

enum { E_OK = 0, E_NOTINIT = 1, E_CTXEXISTS = 7, E_NOCTX = 8, E_WRONGTYPE = 12, E_BADVALUE = 13, E_ILLEGAL = 14 };
enum { T_UNDEF, T_BOOL, T_INT, T_DOUBLE, T_STRING, T_ENUM, T_LIST, T_STRUCT, T_CONTEXT, T_COUNT };

typedef struct Meta Meta;
typedef struct { char *value, *desc; } EnumVal;
typedef struct { char *name; Meta *meta; char *desc; } Field;
struct Meta {
    int type, maxlen, decimals, strict, locked, id;
    char *name, *desc, *min, *max;
    Meta *list;
    EnumVal **enums;
    int nenums;
    Field **fields;
    int nfields;
};
typedef struct Ctx Ctx;
typedef struct { char *name, *value, *desc; Ctx *ctx; Meta *meta; } Param;
struct Ctx {
    char *name, *desc;
    Ctx *parent;
    Meta *meta;
    Ctx **kids;
    int nkids;
    Param **params;
    int nparams;
};
typedef struct { char **f; int n; } Message;

static Ctx *root;
static char store[4096];
static int last_error;
static Meta **metas;
static int nmetas;

#define GROW(arr, n) ((arr) = realloc((arr), sizeof(*(arr)) * ((n) + 1)))

static char *dup(const char *s) { return s ? strdup(s) : NULL; }
static void set(char **dst, const char *s) { free(*dst); *dst = dup(s); }
static const char *nz(const char *s) { return s ? s : ""; }

/* ---- meta info ---- */
SWLIB_API void *ConfiglibDLLConfig_CreateMetaInfo(int typeId, const char *name)
{
    Meta *m;
    if (typeId < 0 || typeId >= T_COUNT) return NULL;
    m = calloc(1, sizeof *m);
    m->type = typeId;
    m->name = dup(name);
    m->maxlen = m->decimals = -1;
    GROW(metas, nmetas);
    metas[nmetas++] = m;
    return m;
}

SWLIB_API int ConfiglibDLLMetaInfo_GetTypeId(Meta *m) { return m ? m->type : T_UNDEF; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsContextType(Meta *m) { return m && m->type == T_CONTEXT; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsParamType(Meta *m) { return m && m->type > T_UNDEF && m->type < T_CONTEXT; }
SWLIB_API const char *ConfiglibDLLMetaInfo_GetName(Meta *m) { return m ? m->name : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfo_GetDescription(Meta *m) { return m ? m->desc : NULL; }
SWLIB_API void ConfiglibDLLMetaInfo_SetDescription(Meta *m, const char *d) { if (m) set(&m->desc, d); }
SWLIB_API const char *ConfiglibDLLMetaInfo_GetMin(Meta *m) { return m ? m->min : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfo_GetMax(Meta *m) { return m ? m->max : NULL; }
SWLIB_API int ConfiglibDLLMetaInfo_GetMaxLength(Meta *m) { return m ? m->maxlen : -1; }
SWLIB_API int ConfiglibDLLMetaInfo_GetDecimals(Meta *m) { return m ? m->decimals : -1; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_GetStrictEnum(Meta *m) { return m && m->strict; }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_IsLocked(Meta *m) { return m && m->locked; }
SWLIB_API void *ConfiglibDLLMetaInfo_GetListElementsMetaInfo(Meta *m) { return m ? m->list : NULL; }
SWLIB_API int ConfiglibDLLMetaInfo_GetNumEnumValues(Meta *m) { return m ? m->nenums : 0; }

static int editable(Meta *m) { return m && !m->locked; }

static int parse_num(Meta *m, const char *s, double *v)
{
    char *end;
    if (!s || !*s) return 0;
    errno = 0;
    if (m->type == T_INT) *v = (double)strtol(s, &end, 10);
    else *v = strtod(s, &end);
    return !errno && !*end;
}

static int set_limit(Meta *m, char **dst, const char *s)
{
    double v;
    if (!editable(m) || (m->type != T_INT && m->type != T_DOUBLE)) return 0;
    if (s && !parse_num(m, s, &v)) return 0;
    set(dst, s);
    return 1;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMin(Meta *m, const char *s) { return m && set_limit(m, &m->min, s); }
SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMax(Meta *m, const char *s) { return m && set_limit(m, &m->max, s); }

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetMaxLength(Meta *m, int n)
{
    if (!editable(m) || (m->type != T_STRING && m->type != T_LIST)) return 0;
    m->maxlen = n < 0 ? -1 : n;
    return 1;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetDecimals(Meta *m, int n)
{
    if (!editable(m) || m->type != T_DOUBLE) return 0;
    m->decimals = n < 0 ? -1 : n;
    return 1;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetStrictEnum(Meta *m, BOOL32 strict)
{
    if (!editable(m) || m->type != T_ENUM) return 0;
    m->strict = strict != 0;
    return 1;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_SetListElementsMetaInfo(Meta *m, Meta *elem)
{
    if (!editable(m) || m->type != T_LIST || (elem && !ConfiglibDLLMetaInfo_IsParamType(elem))) return 0;
    m->list = elem;
    return 1;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_AddEnumValue(Meta *m, const char *value, const char *desc)
{
    int i;
    if (!editable(m) || m->type != T_ENUM || !value) return 0;
    for (i = 0; i < m->nenums; i++)
        if (!strcmp(m->enums[i]->value, value)) return 0;
    GROW(m->enums, m->nenums);
    m->enums[m->nenums] = calloc(1, sizeof(EnumVal));
    m->enums[m->nenums]->value = dup(value);
    m->enums[m->nenums++]->desc = dup(desc);
    return 1;
}

SWLIB_API void *ConfiglibDLLMetaInfo_GetEnumValue(Meta *m, int i) { return m && i >= 0 && i < m->nenums ? m->enums[i] : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfoEnumValue_GetValue(EnumVal *e) { return e ? e->value : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfoEnumValue_GetDescription(EnumVal *e) { return e ? e->desc : NULL; }

SWLIB_API void *ConfiglibDLLMetaInfo_GetStructFieldByName(Meta *m, const char *name)
{
    int i;
    for (i = 0; m && name && i < m->nfields; i++)
        if (!strcmp(m->fields[i]->name, name)) return m->fields[i];
    return NULL;
}

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_AddStructField(Meta *m, const char *name, Meta *fm, const char *desc)
{
    if (!editable(m) || m->type != T_STRUCT || !name || !*name || ConfiglibDLLMetaInfo_GetStructFieldByName(m, name)) return 0;
    if (fm && !ConfiglibDLLMetaInfo_IsParamType(fm)) return 0;
    GROW(m->fields, m->nfields);
    m->fields[m->nfields] = calloc(1, sizeof(Field));
    m->fields[m->nfields]->name = dup(name);
    m->fields[m->nfields]->meta = fm;
    m->fields[m->nfields++]->desc = dup(desc);
    return 1;
}

SWLIB_API void *ConfiglibDLLMetaInfo_GetStructFieldByIndex(Meta *m, int i) { return m && i >= 0 && i < m->nfields ? m->fields[i] : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfoStructField_GetName(Field *f) { return f ? f->name : NULL; }
SWLIB_API const char *ConfiglibDLLMetaInfoStructField_GetDescription(Field *f) { return f ? f->desc : NULL; }
/* The value of a field is the name of its meta info (its type). */
SWLIB_API const char *ConfiglibDLLMetaInfoStructField_GetValue(Field *f) { return f && f->meta ? f->meta->name : NULL; }

SWLIB_API BOOL32 ConfiglibDLLMetaInfo_Lock(Meta *m)
{
    if (!m) return 0;
    m->locked = 1;
    return 1;
}

/* Checks a parameter value against its meta info; returns an error code. */
static int check_value(Meta *m, const char *v)
{
    double x, lim;
    int i;
    if (!v) return E_BADVALUE;
    if (!m) return E_OK;
    switch (m->type) {
    case T_BOOL:
        return (!strcasecmp(v, "true") || !strcasecmp(v, "false") || !strcmp(v, "1") || !strcmp(v, "0")) ? E_OK : E_WRONGTYPE;
    case T_INT:
    case T_DOUBLE:
        if (!parse_num(m, v, &x)) return E_WRONGTYPE;
        if (m->min && parse_num(m, m->min, &lim) && x < lim) return E_BADVALUE;
        if (m->max && parse_num(m, m->max, &lim) && x > lim) return E_BADVALUE;
        return E_OK;
    case T_STRING:
        return m->maxlen >= 0 && (int)strlen(v) > m->maxlen ? E_BADVALUE : E_OK;
    case T_ENUM:
        if (!m->strict) return E_OK;
        for (i = 0; i < m->nenums; i++)
            if (!strcmp(m->enums[i]->value, v)) return E_OK;
        return E_BADVALUE;
    case T_CONTEXT:
    case T_UNDEF:
        return E_WRONGTYPE;
    default:
        return E_OK;
    }
}

/* ---- contexts and parameters ---- */
SWLIB_API const char *ConfiglibDLLContext_GetName(Ctx *c) { return c ? c->name : NULL; }
SWLIB_API const char *ConfiglibDLLContext_GetDescription(Ctx *c) { return c ? c->desc : NULL; }
SWLIB_API void ConfiglibDLLContext_SetDescription(Ctx *c, const char *d) { if (c) set(&c->desc, d); }
SWLIB_API void *ConfiglibDLLContext_GetParent(Ctx *c) { return c ? c->parent : NULL; }
SWLIB_API void *ConfiglibDLLContext_GetMetaInfo(Ctx *c) { return c ? c->meta : NULL; }

SWLIB_API BOOL32 ConfiglibDLLContext_SetMetaInfo(Ctx *c, Meta *m)
{
    if (!c || (m && m->type != T_CONTEXT)) return 0;
    c->meta = m;
    return 1;
}

SWLIB_API void *ConfiglibDLLParam_GetContext(Param *p) { return p ? p->ctx : NULL; }
SWLIB_API const char *ConfiglibDLLParam_GetName(Param *p) { return p ? p->name : NULL; }
SWLIB_API const char *ConfiglibDLLParam_GetValue(Param *p) { return p ? p->value : NULL; }
SWLIB_API int ConfiglibDLLParam_GetValueInteger(Param *p) { return p && p->value ? (int)strtol(p->value, NULL, 0) : 0; }
SWLIB_API double ConfiglibDLLParam_GetValueDecimal(Param *p) { return p && p->value ? strtod(p->value, NULL) : 0; }
SWLIB_API const char *ConfiglibDLLParam_GetDescription(Param *p) { return p ? p->desc : NULL; }
SWLIB_API void ConfiglibDLLParam_SetDescription(Param *p, const char *d) { if (p) set(&p->desc, d); }
SWLIB_API void *ConfiglibDLLParam_GetMetaInfo(Param *p) { return p ? p->meta : NULL; }

SWLIB_API BOOL32 ConfiglibDLLParam_GetValueBool(Param *p)
{
    return p && p->value && (!strcasecmp(p->value, "true") || strtol(p->value, NULL, 0) != 0);
}

SWLIB_API BOOL32 ConfiglibDLLParam_SetMetaInfo(Param *p, Meta *m)
{
    if (!p || (m && (!ConfiglibDLLMetaInfo_IsParamType(m) || check_value(m, p->value) != E_OK))) return 0;
    p->meta = m;
    return 1;
}

static int fail(int code) { last_error = code; return code; }

SWLIB_API int ConfiglibDLLConfig_GetLastError(void) { return last_error; }
SWLIB_API void *ConfiglibDLLConfig_GetRootContext(void) { return root; }

static Ctx *ctx_or_root(Ctx *c) { return c ? c : root; }

SWLIB_API void *ConfiglibDLLConfig_GetContextByName(const char *name, Ctx *parent)
{
    int i;
    if (!(parent = ctx_or_root(parent)) || !name) return NULL;
    for (i = 0; i < parent->nkids; i++)
        if (!strcmp(parent->kids[i]->name, name)) return parent->kids[i];
    return NULL;
}

SWLIB_API void *ConfiglibDLLConfig_GetContextByIndex(int i, Ctx *parent)
{
    parent = ctx_or_root(parent);
    return parent && i >= 0 && i < parent->nkids ? parent->kids[i] : NULL;
}

SWLIB_API void *ConfiglibDLLConfig_GetParamByName(const char *name, Ctx *c)
{
    int i;
    if (!(c = ctx_or_root(c)) || !name) return NULL;
    for (i = 0; i < c->nparams; i++)
        if (!strcmp(c->params[i]->name, name)) return c->params[i];
    return NULL;
}

SWLIB_API void *ConfiglibDLLConfig_GetParamByIndex(int i, Ctx *c)
{
    c = ctx_or_root(c);
    return c && i >= 0 && i < c->nparams ? c->params[i] : NULL;
}

SWLIB_API void *ConfiglibDLLConfig_AddContext(const char *name, Ctx *parent, Meta *m)
{
    Ctx *c;
    if (!root) { fail(E_NOTINIT); return NULL; }
    parent = ctx_or_root(parent);
    if (!name || !*name || (m && m->type != T_CONTEXT)) { fail(E_ILLEGAL); return NULL; }
    if (ConfiglibDLLConfig_GetContextByName(name, parent)) { fail(E_CTXEXISTS); return NULL; }
    c = calloc(1, sizeof *c);
    c->name = dup(name);
    c->parent = parent;
    c->meta = m;
    GROW(parent->kids, parent->nkids);
    parent->kids[parent->nkids++] = c;
    return c;
}

SWLIB_API void *ConfiglibDLLConfig_AddParam(const char *name, const char *value, Ctx *c, Meta *m)
{
    Param *p;
    int e;
    if (!root) { fail(E_NOTINIT); return NULL; }
    c = ctx_or_root(c);
    if (!name || !*name || (m && !ConfiglibDLLMetaInfo_IsParamType(m)) || ConfiglibDLLConfig_GetParamByName(name, c)) {
        fail(E_ILLEGAL);
        return NULL;
    }
    if ((e = check_value(m, value)) != E_OK) { fail(e); return NULL; }
    p = calloc(1, sizeof *p);
    p->name = dup(name);
    p->value = dup(value);
    p->ctx = c;
    p->meta = m;
    GROW(c->params, c->nparams);
    c->params[c->nparams++] = p;
    return p;
}

SWLIB_API int ConfiglibDLLConfig_SetParam(Param *p, const char *value)
{
    int e;
    if (!root) return fail(E_NOTINIT);
    if (!p) return fail(E_ILLEGAL);
    if ((e = check_value(p->meta, value)) != E_OK) return fail(e);
    set(&p->value, value);
    return E_OK;
}

SWLIB_API int ConfiglibDLLConfig_SetParamByName(const char *name, const char *value, Ctx *c)
{
    Param *p;
    if (!root) return fail(E_NOTINIT);
    if (!(p = ConfiglibDLLConfig_GetParamByName(name, c))) return fail(E_ILLEGAL);
    return ConfiglibDLLConfig_SetParam(p, value);
}

/* The context leaves the tree; its memory stays, so handles held elsewhere do not dangle. */
SWLIB_API int ConfiglibDLLConfig_DeleteContext(Ctx *c)
{
    Ctx *p;
    int i;
    if (!root) return fail(E_NOTINIT);
    if (!c || c == root || !(p = c->parent)) return fail(E_NOCTX);
    for (i = 0; i < p->nkids && p->kids[i] != c; i++) ;
    if (i == p->nkids) return fail(E_NOCTX);
    memmove(p->kids + i, p->kids + i + 1, sizeof(Ctx *) * (p->nkids - i - 1));
    p->nkids--;
    c->parent = NULL;
    return E_OK;
}

/* ---- messages ---- */
SWLIB_API void *ConfiglibDLLMessage_Create(void) { return calloc(1, sizeof(Message)); }
SWLIB_API int ConfiglibDLLMessage_GetNumFields(Message *m) { return m ? m->n : 0; }
SWLIB_API const char *ConfiglibDLLMessage_GetField(Message *m, int i) { return m && i >= 0 && i < m->n ? m->f[i] : NULL; }

SWLIB_API BOOL32 ConfiglibDLLMessage_SetField(Message *m, int i, const char *v)
{
    if (!m || i < 0 || i >= m->n) return 0;
    set(&m->f[i], v);
    return 1;
}

SWLIB_API void ConfiglibDLLMessage_ClearAllFields(Message *m)
{
    int i;
    if (!m) return;
    for (i = 0; i < m->n; i++) free(m->f[i]);
    m->n = 0;
}

SWLIB_API void ConfiglibDLLMessage_AddField(Message *m, const char *v)
{
    if (!m) return;
    GROW(m->f, m->n);
    m->f[m->n++] = dup(nz(v));
}

/* ---- file ---- */
static void xml_str(FILE *f, const char *attr, const char *s)
{
    if (!s) return;
    fprintf(f, " %s=\"", attr);
    for (; *s; s++) {
        switch (*s) {
        case '&': fputs("&amp;", f); break;
        case '<': fputs("&lt;", f); break;
        case '>': fputs("&gt;", f); break;
        case '"': fputs("&quot;", f); break;
        case '\n': fputs("&#10;", f); break;
        default: fputc(*s, f);
        }
    }
    fputc('"', f);
}

static void xml_meta_ref(FILE *f, const char *attr, Meta *m) { if (m) fprintf(f, " %s=\"m%d\"", attr, m->id); }

static void save_ctx(FILE *f, Ctx *c, int depth)
{
    int i;
    for (i = 0; i < c->nparams; i++) {
        Param *p = c->params[i];
        fprintf(f, "%*s<param", depth * 2, "");
        xml_str(f, "name", p->name);
        xml_str(f, "value", p->value);
        xml_str(f, "description", p->desc);
        xml_meta_ref(f, "meta", p->meta);
        fputs("/>\n", f);
    }
    for (i = 0; i < c->nkids; i++) {
        Ctx *k = c->kids[i];
        fprintf(f, "%*s<context", depth * 2, "");
        xml_str(f, "name", k->name);
        xml_str(f, "description", k->desc);
        xml_meta_ref(f, "meta", k->meta);
        fputs(">\n", f);
        save_ctx(f, k, depth + 1);
        fprintf(f, "%*s</context>\n", depth * 2, "");
    }
}

SWLIB_API BOOL32 ConfiglibDLLConfig_Save(const char *file)
{
    FILE *f;
    char tmp[4200];
    int i, j;
    if (!root) return fail(E_NOTINIT), 0;
    if (!file || !*file) file = store;
    if (!*file) return fail(E_ILLEGAL), 0;
    snprintf(tmp, sizeof tmp, "%s.tmp", file);
    if (!(f = fopen(tmp, "w"))) return fail(E_ILLEGAL), 0;
    fputs("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<configuration>\n", f);
    for (i = 0; i < nmetas; i++) metas[i]->id = i;
    for (i = 0; i < nmetas; i++) {
        Meta *m = metas[i];
        fprintf(f, "  <metainfo id=\"m%d\" type=\"%d\"", i, m->type);
        xml_str(f, "name", m->name);
        xml_str(f, "description", m->desc);
        xml_str(f, "min", m->min);
        xml_str(f, "max", m->max);
        fprintf(f, " maxlength=\"%d\" decimals=\"%d\" strict=\"%d\" locked=\"%d\"", m->maxlen, m->decimals, m->strict, m->locked);
        xml_meta_ref(f, "list", m->list);
        fputs(">\n", f);
        for (j = 0; j < m->nenums; j++) {
            fputs("    <enum", f);
            xml_str(f, "value", m->enums[j]->value);
            xml_str(f, "description", m->enums[j]->desc);
            fputs("/>\n", f);
        }
        for (j = 0; j < m->nfields; j++) {
            fputs("    <field", f);
            xml_str(f, "name", m->fields[j]->name);
            xml_meta_ref(f, "meta", m->fields[j]->meta);
            xml_str(f, "description", m->fields[j]->desc);
            fputs("/>\n", f);
        }
        fputs("  </metainfo>\n", f);
    }
    save_ctx(f, root, 1);
    fputs("</configuration>\n", f);
    if (fclose(f) != 0 || rename(tmp, file) != 0) return fail(E_ILLEGAL), 0;
    return 1;
}

/* A small reader for the file written above: elements with attributes, no text content. */
#define MAXATTR 12
typedef struct { char name[32]; int close, empty, nattr; char *key[MAXATTR], *val[MAXATTR]; } Tag;

static char *unescape(char *s, char *end)
{
    char *o = malloc(end - s + 1), *d = o;
    while (s < end) {
        if (*s == '&') {
            char *semi = memchr(s, ';', end - s);
            if (semi) {
                if (!strncmp(s, "&amp;", 5)) *d++ = '&';
                else if (!strncmp(s, "&lt;", 4)) *d++ = '<';
                else if (!strncmp(s, "&gt;", 4)) *d++ = '>';
                else if (!strncmp(s, "&quot;", 6)) *d++ = '"';
                else if (!strncmp(s, "&apos;", 6)) *d++ = '\'';
                else if (s[1] == '#') *d++ = (char)strtol(s + 2 + (s[2] == 'x'), NULL, s[2] == 'x' ? 16 : 10);
                s = semi + 1;
                continue;
            }
        }
        *d++ = *s++;
    }
    *d = 0;
    return o;
}

static void tag_free(Tag *t)
{
    int i;
    for (i = 0; i < t->nattr; i++) { free(t->key[i]); free(t->val[i]); }
    t->nattr = 0;
}

/* Reads the next element tag from *p; returns 0 at the end. */
static int next_tag(char **p, Tag *t)
{
    char *s = *p, *e;
    int n;
    for (;;) {
        if (!(s = strchr(s, '<'))) return 0;
        if (s[1] == '?' || s[1] == '!') { s = strchr(s, '>'); if (!s) return 0; continue; }
        break;
    }
    s++;
    memset(t, 0, sizeof *t);
    if (*s == '/') { t->close = 1; s++; }
    for (n = 0; *s && !strchr(" \t\r\n/>", *s); s++)
        if (n < 31) t->name[n++] = *s;
    for (;;) {
        while (*s && strchr(" \t\r\n", *s)) s++;
        if (!*s) return 0;
        if (*s == '/') { t->empty = 1; s++; continue; }
        if (*s == '>') { *p = s + 1; return 1; }
        e = s;
        while (*e && *e != '=' && !strchr(" \t\r\n>", *e)) e++;
        if (*e != '=' || (e[1] != '"' && e[1] != '\'')) return 0;
        {
            char q = e[1], *v = e + 2, *ve = strchr(v, q);
            if (!ve) return 0;
            if (t->nattr < MAXATTR) {
                t->key[t->nattr] = strndup(s, e - s);
                t->val[t->nattr++] = unescape(v, ve);
            }
            s = ve + 1;
        }
    }
}

static const char *attr(Tag *t, const char *k)
{
    int i;
    for (i = 0; i < t->nattr; i++)
        if (!strcmp(t->key[i], k)) return t->val[i];
    return NULL;
}

static Meta *meta_ref(Meta **ids, int n, const char *ref)
{
    int i = ref && ref[0] == 'm' ? atoi(ref + 1) : -1;
    return i >= 0 && i < n ? ids[i] : NULL;
}

static int load(const char *file)
{
    FILE *f = fopen(file, "rb");
    long size;
    char *text, *p;
    Tag t;
    Ctx *cur = root;
    Meta *m = NULL, **ids = NULL;
    int nids = 0, pass;
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    text = malloc(size + 1);
    text[fread(text, 1, size, f)] = 0;
    fclose(f);
    /* Pass 0 makes the meta info (references may point forward), pass 1 the rest. */
    for (pass = 0; pass < 2; pass++) {
        int mi = 0;
        p = text;
        while (next_tag(&p, &t)) {
            if (!strcmp(t.name, "metainfo") && !t.close) {
                if (pass == 0) {
                    const char *ty = attr(&t, "type");
                    m = ConfiglibDLLConfig_CreateMetaInfo(ty ? atoi(ty) : 0, attr(&t, "name"));
                    if (!m) m = ConfiglibDLLConfig_CreateMetaInfo(T_UNDEF, attr(&t, "name"));
                    GROW(ids, nids);
                    ids[nids++] = m;
                } else {
                    const char *v;
                    m = mi < nids ? ids[mi++] : NULL;
                    if (m) {
                        m->desc = dup(attr(&t, "description"));
                        m->min = dup(attr(&t, "min"));
                        m->max = dup(attr(&t, "max"));
                        if ((v = attr(&t, "maxlength"))) m->maxlen = atoi(v);
                        if ((v = attr(&t, "decimals"))) m->decimals = atoi(v);
                        if ((v = attr(&t, "strict"))) m->strict = atoi(v);
                        m->list = meta_ref(ids, nids, attr(&t, "list"));
                    }
                }
            } else if (pass == 1 && m && !strcmp(t.name, "enum")) {
                GROW(m->enums, m->nenums);
                m->enums[m->nenums] = calloc(1, sizeof(EnumVal));
                m->enums[m->nenums]->value = dup(nz(attr(&t, "value")));
                m->enums[m->nenums++]->desc = dup(attr(&t, "description"));
            } else if (pass == 1 && m && !strcmp(t.name, "field")) {
                GROW(m->fields, m->nfields);
                m->fields[m->nfields] = calloc(1, sizeof(Field));
                m->fields[m->nfields]->name = dup(nz(attr(&t, "name")));
                m->fields[m->nfields]->meta = meta_ref(ids, nids, attr(&t, "meta"));
                m->fields[m->nfields++]->desc = dup(attr(&t, "description"));
            } else if (pass == 1 && !strcmp(t.name, "param") && !t.close) {
                Param *pr = ConfiglibDLLConfig_AddParam(nz(attr(&t, "name")), nz(attr(&t, "value")), cur, NULL);
                if (pr) {
                    pr->desc = dup(attr(&t, "description"));
                    pr->meta = meta_ref(ids, nids, attr(&t, "meta"));
                }
            } else if (pass == 1 && !strcmp(t.name, "context")) {
                if (t.close) {
                    if (cur->parent) cur = cur->parent;
                } else {
                    Ctx *c = ConfiglibDLLConfig_AddContext(nz(attr(&t, "name")), cur, NULL);
                    if (!c) c = ConfiglibDLLConfig_GetContextByName(nz(attr(&t, "name")), cur);
                    c->desc = dup(attr(&t, "description"));
                    c->meta = meta_ref(ids, nids, attr(&t, "meta"));
                    if (!t.empty) cur = c;
                }
            }
            if (pass == 1 && !strcmp(t.name, "metainfo") && (t.close || t.empty)) m = NULL;
            tag_free(&t);
        }
    }
    /* Locks last, so that loading could fill the meta info in. */
    {
        int i;
        p = text;
        for (i = 0; next_tag(&p, &t);) {
            if (!strcmp(t.name, "metainfo") && !t.close) {
                const char *v = attr(&t, "locked");
                if (i < nids && v) ids[i]->locked = atoi(v);
                i++;
            }
            tag_free(&t);
        }
    }
    free(ids);
    free(text);
    return 1;
}

SWLIB_API void *ConfiglibDLLConfig_Open(const char *file)
{
    if (root) return root;
    if (!file || !*file) file = getenv("SWLIB_CONFIG_FILE");
    snprintf(store, sizeof store, "%s", file ? file : "");
    root = calloc(1, sizeof *root);
    root->name = dup("");
    last_error = E_OK;
    if (*store) load(store);
    return root;
}

SWLIB_API void ConfiglibDLLConfig_Close(void)
{
    root = NULL;
    nmetas = 0;
}
