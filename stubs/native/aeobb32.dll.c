/* Stand-in for aeobb32.dll, Comefri's fan selection library (Windows only, not to be had here), with the
   calls that 001 SelleRo makes: _SETDLLPATH@4, _calc_fan_w_b@4 and _get_working_data_w_b@16, in the struct
   layouts of SelleRo.Models.ComefriDllResponse (Pack 4, ANSI text). ELF symbols cannot carry the '@' of the
   stdcall names, so SelleRo.dll.config maps each name onto the plain function here (dllentry).
   _calc_fan_w_b selects, among the sample fans below of the requested series, those that reach the duty
   point (flow vreq m3/h, static pressure preq Pa, or total pressure when total is set, density rotq) within
   their speed limit, by the fan laws of fanmodel.h, and returns their count; _get_working_data_w_b hands
   out one of them with its main dimensions and its price line. The diameter of the request is not used. */
#include <stdlib.h>
#include "fanmodel.h"

#pragma pack(push, 4)
typedef struct
{
    double vreq, preq, rotq, ro20;
    int total, isfreout, diameter, debug_level;
    char FanCode[31], serie[4];
} struInputMain;

typedef struct
{
    char t_codven[32], t_nombas[16], t_telstd[10], t_desstd[26], t_seriev[4];
    int t_palava, t_doppia, t_nlimit, t_nfunzi, t_maxqui, t_numpal, t_diamet;
    float t_jkgmvv;
    double t_phifun, t_psifun, t_etatot, t_etasta, t_etaint, t_etains, t_etatof, t_uFunzi;
    float t_kwmaxv;
    double t_kWFunz, t_kWFu20, t_kwmcal, t_kwmoto, t_sefval, t_ptotfu, t_pstafu, t_pdynfu, t_portfu,
           t_ptfu20, t_psfu20, t_cuscfu;
    double t_lw3fun, t_lw3Afu, t_lw4fun, t_lw4Afu, t_lw6fun, t_lw6Afu, t_lw6dfu, t_lw6dAf, t_lw7fun,
           t_lw7Afu, t_lw5fun, t_lw5Afu;
    /* octave bands 63 Hz..8 kHz: linear l3w l4w l6w l6dw l7w l5w, then A-weighted in the same order */
    double l3w[8], l4w[8], l6w[8], l6dw[8], l7w[8], l5w[8], l3A[8], l4A[8], l6A[8], l6dA[8], l7A[8], l5A[8];
} struOutputMain;

typedef struct
{
    char t_codven[32], t_coddis[18], t_unimis[12], t_codmis[10];
    int t_origra;
    double t_valmis;
    char t_misstr[17];
} struDimensionOutput;

typedef struct { int num_elem; struDimensionOutput listDim[99]; } struDrawn;

typedef struct
{
    char t_carpad[32], t_carfig[32], t_aeomrl[10], t_coddes[10], t_tipris[4], t_codlis[18], t_codval[10],
         t_unipes[12];
    int t_carobb;
    double t_przuni, t_pesnet;
} struConfOutput;

typedef struct { int num_elem; struConfOutput listConf[99]; } struConf;
#pragma pack(pop)

typedef struct { const char *code, *serie; double d, nmax, price, mass; int blades; } comefri_fan;

/* Sample data: double-inlet housed fans with backward-curved blades. */
static const comefri_fan fans[] = {
    { "TLZ 355", "TLZ", 0.355, 3600, 620, 28, 10 },
    { "TLZ 400", "TLZ", 0.400, 3200, 700, 34, 10 },
    { "TLZ 450", "TLZ", 0.450, 2850, 810, 42, 10 },
    { "TLZ 500", "TLZ", 0.500, 2550, 930, 52, 10 },
    { "TLZ 560", "TLZ", 0.560, 2250, 1090, 65, 10 },
};
static const fan_shape shape = { 0.95, 0.95 / (0.22 * 0.22), 0.035, 0.75 };
static const double motors_kw[] = { 0.37, 0.55, 0.75, 1.1, 1.5, 2.2, 3, 4, 5.5, 7.5, 11, 15, 18.5, 22, 30 };

static char data_path[1024];
static __thread struOutputMain found[sizeof fans / sizeof fans[0]];
static __thread const comefri_fan *found_fan[sizeof fans / sizeof fans[0]];
static __thread int found_count;

int SETDLLPATH(const char *path)
{
    if (!path || !*path) return 1;
    snprintf(data_path, sizeof data_path, "%s", path);
    return 0;
}

int calc_fan_w_b(const struInputMain *in)
{
    size_t i;
    found_count = 0;
    for (i = 0; in && i < sizeof fans / sizeof fans[0]; i++)
    {
        const comefri_fan *f = &fans[i];
        struOutputMain *o = &found[found_count];
        double rho = in->rotq > 0 ? in->rotq : 1.2, ro20 = in->ro20 > 0 ? in->ro20 : rho;
        double q = in->vreq / 3600, a = fl_area(f->d), pd = rho / 2 * (q / a) * (q / a);
        double ps = in->total ? in->preq - pd : in->preq, n, p, pw, lwa5, lwa6;
        int b;
        if (in->serie[0] && strncmp(in->serie, f->serie, sizeof in->serie) != 0) continue;
        n = fl_speed(&shape, f->d, q, ps, rho);
        if (n <= 0 || n > f->nmax) continue;
        fl_point(&shape, f->d, n, q, rho, &p, &pd, &pw);
        memset(o, 0, sizeof *o);
        snprintf(o->t_codven, sizeof o->t_codven, "%s", f->code);
        snprintf(o->t_nombas, sizeof o->t_nombas, "%s", f->code);
        snprintf(o->t_seriev, sizeof o->t_seriev, "%s", f->serie);
        o->t_doppia = 1;
        o->t_nlimit = (int)f->nmax;
        o->t_nfunzi = (int)(n + 0.5);
        o->t_numpal = f->blades;
        o->t_diamet = (int)(f->d * 1000 + 0.5);
        o->t_uFunzi = fl_tip(f->d, n);
        o->t_phifun = q / (a * o->t_uFunzi);
        o->t_psifun = p / (rho / 2 * o->t_uFunzi * o->t_uFunzi);
        o->t_etatot = 100 * q * (p + pd) / pw;
        o->t_etasta = 100 * q * p / pw;
        o->t_kWFunz = pw / 1000;
        o->t_kWFu20 = o->t_kWFunz * ro20 / rho;
        o->t_kwmcal = 1.15 * o->t_kWFunz;
        for (b = 0; b < (int)(sizeof motors_kw / sizeof motors_kw[0]) - 1 && motors_kw[b] < o->t_kwmcal; b++) ;
        o->t_kwmoto = motors_kw[b];
        o->t_ptotfu = p + pd;
        o->t_pstafu = p;
        o->t_pdynfu = pd;
        o->t_portfu = in->vreq;
        o->t_ptfu20 = (p + pd) * ro20 / rho;
        o->t_psfu20 = p * ro20 / rho;
        fl_point(&shape, f->d, f->nmax, fl_qfree(&shape, f->d, f->nmax), rho, &p, &pd, &pw);
        o->t_kwmaxv = (float)(pw / 1000);
        fl_sound(q, o->t_ptotfu, o->l5w, o->l6w, &lwa5, &lwa6);
        {
            static const double aw[8] = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };
            double s5 = 0, s6 = 0;
            for (b = 0; b < 8; b++)
            {
                o->l5A[b] = o->l5w[b] + aw[b];
                o->l6A[b] = o->l6w[b] + aw[b];
                s5 += pow(10, o->l5w[b] / 10);
                s6 += pow(10, o->l6w[b] / 10);
            }
            o->t_lw5fun = 10 * log10(s5);
            o->t_lw6fun = 10 * log10(s6);
        }
        o->t_lw5Afu = lwa5;
        o->t_lw6Afu = lwa6;
        found_fan[found_count++] = f;
    }
    return found_count;
}

static void dimension(struDimensionOutput *d, const char *fan, const char *code, double mm)
{
    memset(d, 0, sizeof *d);
    snprintf(d->t_codven, sizeof d->t_codven, "%s", fan);
    snprintf(d->t_codmis, sizeof d->t_codmis, "%s", code);
    snprintf(d->t_unimis, sizeof d->t_unimis, "mm");
    d->t_valmis = mm;
    snprintf(d->t_misstr, sizeof d->t_misstr, "%.0f", mm);
}

int get_working_data_w_b(struOutputMain *out, struDrawn *drawn, struConf *conf, int index)
{
    const comefri_fan *f;
    if (index < 0 || index >= found_count) return -1;
    f = found_fan[index];
    if (out) *out = found[index];
    if (drawn)
    {
        /* main dimensions of the housing, in proportion to the impeller diameter */
        drawn->num_elem = 3;
        dimension(&drawn->listDim[0], f->code, "D", f->d * 1000);
        dimension(&drawn->listDim[1], f->code, "H", f->d * 1600);
        dimension(&drawn->listDim[2], f->code, "L", f->d * 1400);
    }
    if (conf)
    {
        struConfOutput *c = &conf->listConf[0];
        conf->num_elem = 1;
        memset(c, 0, sizeof *c);
        snprintf(c->t_carpad, sizeof c->t_carpad, "%s", f->code);
        snprintf(c->t_codval, sizeof c->t_codval, "EUR");
        snprintf(c->t_unipes, sizeof c->t_unipes, "kg");
        c->t_carobb = 1;
        c->t_przuni = f->price;
        c->t_pesnet = f->mass;
    }
    return 0;
}
