/* Stand-in for EbmPapstFan.dll, ebm-papst's fan selection library (Windows only, not to be had here), with
   the functions that 001 SelleRo and 005 AKompakt import, in the text layouts they parse. Texts go in as
   char* (LPStr); an answer is written into the caller's buffer *buffer (4000 bytes), or into a new one
   (malloc) when *buffer is NULL. Numbers go out with the separator given by SET_DECIMALSEPARATOR.
   The answers come from the fan laws (fanmodel.h) over the sample EC fans below, whose models the
   price table EBM of 001's FenrarixFan.db3 lists. Speed follows the 0-10 V control signal: n = nmax*V/10.
   SelleRo imports it under two spellings (EBMPapstFan.dll too), one file on Windows; file names are
   case-sensitive here (and MSBuild copies only one of two names that differ in case), so SelleRo.dll.config
   maps the other spelling onto this file, and both share one state (e.g. the decimal separator). */
#include <stdlib.h>
#include "fanmodel.h"

typedef struct { const char *id, *model; double d, nmax, mass, price; } ebm_fan;

/* Sample data: diameter [m], maximum speed [rpm], mass [kg], list price. */
static const ebm_fan fans[] = {
    { "71001", "R3G355AX5690", 0.355, 3400, 12.5, 690 },
    { "71002", "R3G400AQ3101", 0.400, 3100, 15.0, 790 },
    { "71003", "R3G450AZ3001", 0.450, 2750, 21.0, 930 },
    { "71004", "R3G500AQ3301", 0.500, 2450, 27.0, 1090 },
    { "71005", "R3G560AQ0401", 0.560, 2150, 36.0, 1290 },
    { "71006", "K3G630AR0201", 0.630, 1900, 48.0, 1590 },
};
static const fan_shape shape = { 0.50, 0.50 / (0.30 * 0.30), 0.025, 0.42 };
#define ETA_MOTOR 0.87
#define VOLT 400.0
#define BUF 4000

static char sep = '.';
static char xml_path[1024];

static const ebm_fan *find(const char *id)
{
    size_t i;
    for (i = 0; id && i < sizeof fans / sizeof fans[0]; i++)
        if (strcmp(fans[i].id, id) == 0 || strcmp(fans[i].model, id) == 0) return &fans[i];
    return NULL;
}

static char *buffer_of(char **buffer)
{
    if (*buffer == NULL) *buffer = calloc(BUF, 1);
    return *buffer;
}

/* Appends a number with the decimal separator in force and a ';'. */
static size_t put(char *b, size_t k, double v, int decimals)
{
    size_t i = k;
    if (k >= BUF - 40) return k;
    if (!isfinite(v)) v = 0;
    k += snprintf(b + k, BUF - k, "%.*f;", decimals, v);
    for (; i < k; i++) if (b[i] == '.') b[i] = sep;
    return k;
}

/* The fields of a calculation at the flow q [m3/s] and static pressure ps [Pa]: fields 0..29 of
   GET_CALCULATION_FAN_ALONE_PC and GET_FAN_CURVE. Returns the speed needed. */
static double point_fields(const ebm_fan *f, double q, double ps, double rho, char *b, size_t *k)
{
    double n = fl_speed(&shape, f->d, q, ps, rho), p, pd, pw, pin, lw5[8], lw6[8], lwa5, lwa6;
    int i;
    fl_point(&shape, f->d, n, q, rho, &p, &pd, &pw);
    pin = pw / ETA_MOTOR;
    fl_sound(q, p + pd, lw5, lw6, &lwa5, &lwa6);
    *k = put(b, *k, 100 * q * p / pin, 2);          /* 0 static efficiency of the system % */
    *k = put(b, *k, pin, 1);                        /* 1 electric input power W */
    *k = put(b, *k, 100 * q * p / pw, 2);           /* 2 static efficiency of the impeller % */
    *k = put(b, *k, 100 * q * (p + pd) / pin, 2);   /* 3 total efficiency of the system % */
    *k = put(b, *k, 10 * n / f->nmax, 2);           /* 4 control signal V */
    *k = put(b, *k, n, 0);                          /* 5 speed rpm */
    *k = put(b, *k, pin / (sqrt(3) * VOLT * 0.95), 3); /* 6 current A */
    *k = put(b, *k, lwa5, 1);                       /* 7 sound power inlet dB(A) */
    *k = put(b, *k, f->mass, 1);                    /* 8 mass kg */
    *k = put(b, *k, f->price, 2);                   /* 9 price */
    for (i = 0; i < 8; i++) *k = put(b, *k, lw5[i], 1); /* 10..17 inlet octaves dB */
    for (i = 0; i < 8; i++) *k = put(b, *k, lw6[i], 1); /* 18..25 outlet octaves dB */
    *k = put(b, *k, p + pd, 1);                     /* 26 total pressure Pa */
    *k = put(b, *k, pd, 1);                         /* 27 dynamic pressure Pa */
    *k = put(b, *k, pw, 1);                         /* 28 shaft power W */
    *k = put(b, *k, 100 * q * p / pin, 2);          /* 29 static efficiency of the system % */
    return n;
}

int SET_DECIMALSEPARATOR(const char *s)
{
    if (s && *s) sep = *s;
    return 0;
}

int SET_XML_PATH_PC(const char *path)
{
    snprintf(xml_path, sizeof xml_path, "%s", path ? path : "");
    return 0;
}

/* "id;model;" for every fan; returns their count. */
int GET_PRODUCTS_PC(char **buffer)
{
    char *b = buffer_of(buffer);
    size_t i, k = 0;
    for (i = 0; i < sizeof fans / sizeof fans[0]; i++)
        k += snprintf(b + k, BUF - k, "%s;%s;", fans[i].id, fans[i].model);
    return (int)(sizeof fans / sizeof fans[0]);
}

/* id;height;width;depth;model;voltage;frequency;rated power W;rated current A;mass;protection;insulation;
   nominal speed;max. ambient temperature;impeller diameter mm;max. speed;control */
int GET_TECHNICAL_DATA_PC(const char *id, char **buffer)
{
    const ebm_fan *f = find(id);
    char *b = buffer_of(buffer);
    double p, pd, pw;
    size_t k;
    locale_t old;
    if (!f) { b[0] = 0; return 1; }
    old = uselocale(fl_c_locale());
    fl_point(&shape, f->d, f->nmax, fl_qfree(&shape, f->d, f->nmax), 1.2, &p, &pd, &pw);
    k = snprintf(b, BUF, "%s;", f->id);
    k = put(b, k, 1.45 * f->d * 1000, 0);
    k = put(b, k, 1.45 * f->d * 1000, 0);
    k = put(b, k, 0.55 * f->d * 1000, 0);
    k += snprintf(b + k, BUF - k, "%s;3~ 380-480 V;50/60;", f->model);
    k = put(b, k, pw / ETA_MOTOR, 0);
    k = put(b, k, pw / ETA_MOTOR / (sqrt(3) * VOLT * 0.95), 2);
    k = put(b, k, f->mass, 1);
    k += snprintf(b + k, BUF - k, "IP54;F;");
    k = put(b, k, f->nmax, 0);
    k += snprintf(b + k, BUF - k, "60;");
    k = put(b, k, f->d * 1000, 0);
    k = put(b, k, f->nmax, 0);
    snprintf(b + k, BUF - k, "0-10 V;");
    uselocale(old);
    return 0;
}

/* KEY = fan id; OUTPUT[0] rated input power W, [6] rated current A, [15] nominal speed rpm. */
int GET_STANDARDS_FANMOTOR(const char *key, char *size, char *typ, char *isoclass, char *protection,
                           int z1, int z2, double *output)
{
    const ebm_fan *f = find(key);
    double p, pd, pw;
    if (!f || !output) return 1;
    fl_point(&shape, f->d, f->nmax, fl_qfree(&shape, f->d, f->nmax), 1.2, &p, &pd, &pw);
    output[0] = pw / ETA_MOTOR;
    output[6] = output[0] / (sqrt(3) * VOLT * 0.95);
    output[15] = f->nmax;
    return 0;
}

/* Input: id;0;0;density;;;static pressure Pa;flow m3/s;; . Output: fields 0..29 (point_fields), then
   30 SFP kW/(m3/s); 31 outlet dB(A); 32 max. speed; 33 rated input W; 34 ErP grade N; 35 flow m3/h;
   36 static system efficiency % at the best point. Returns 0, or -2 when the point needs more than the
   maximum speed (out of the control range); the fields are filled in both cases. */
int GET_CALCULATION_FAN_ALONE_PC(const char *input, char **buffer)
{
    char v[64], *b = buffer_of(buffer);
    const ebm_fan *f = find(fl_field(input, ';', 0, v, sizeof v));
    double rho, ps, q, n, pin, qb, p, pd, pw, lw5[8], lw6[8], lwa5, lwa6;
    size_t k = 0;
    locale_t old;
    if (!f) { b[0] = 0; return 1; }
    old = uselocale(fl_c_locale());
    rho = fl_num(fl_field(input, ';', 3, v, sizeof v));
    if (rho <= 0) rho = 1.2;
    ps = fl_num(fl_field(input, ';', 6, v, sizeof v));
    q = fl_num(fl_field(input, ';', 7, v, sizeof v));
    n = point_fields(f, q, ps, rho, b, &k);
    fl_point(&shape, f->d, n, q, rho, &p, &pd, &pw);
    pin = pw / ETA_MOTOR;
    fl_sound(q, p + pd, lw5, lw6, &lwa5, &lwa6);
    k = put(b, k, q > 0 ? pin / q / 1000 : 0, 3);
    k = put(b, k, lwa6, 1);
    k = put(b, k, f->nmax, 0);
    fl_point(&shape, f->d, f->nmax, fl_qfree(&shape, f->d, f->nmax), rho, &p, &pd, &pw);
    k = put(b, k, pw / ETA_MOTOR, 0);
    qb = fl_phi_best(&shape) * fl_area(f->d) * fl_tip(f->d, f->nmax);
    fl_point(&shape, f->d, f->nmax, qb, rho, &p, &pd, &pw);
    k = put(b, k, fl_erp_grade(100 * qb * p * ETA_MOTOR / pw, pw / ETA_MOTOR), 1);
    k = put(b, k, q * 3600, 1);
    put(b, k, 100 * qb * p * ETA_MOTOR / pw, 2);
    uselocale(old);
    return n > f->nmax ? -2 : 0;
}

/* Input: id;degree;density. Output: degree+1 coefficients, highest power first, of the static pressure
   [Pa] at maximum speed over the flow [m3/h]; the characteristic is a parabola, so only the terms of
   power 2 and 0 are not zero. */
int GET_GRAPH_PFA_PC(const char *input, char **buffer)
{
    char v[64], *b = buffer_of(buffer);
    const ebm_fan *f = find(fl_field(input, ';', 0, v, sizeof v));
    int degree = (int)fl_num(fl_field(input, ';', 1, v, sizeof v)), i;
    double rho = fl_num(fl_field(input, ';', 2, v, sizeof v)), a, u;
    size_t k = 0;
    locale_t old;
    if (!f) { b[0] = 0; return 1; }
    old = uselocale(fl_c_locale());
    if (rho <= 0) rho = 1.2;
    if (degree < 2) degree = 2;
    a = fl_area(f->d) * 3600;
    u = fl_tip(f->d, f->nmax);
    for (i = degree; i >= 0; i--)
    {
        if (i == 2) k += snprintf(b + k, BUF - k, "%.10e;", -rho / 2 * shape.c / (a * a));
        else if (i == 0) k += snprintf(b + k, BUF - k, "%.6f;", rho / 2 * u * u * shape.psi0);
        else k += snprintf(b + k, BUF - k, "0;");
    }
    for (i = 0; b[i]; i++) if (b[i] == '.') b[i] = sep;
    uselocale(old);
    return 0;
}

/* Input: id;0;0;density;;;static pressure Pa;flow m3/s;;;psf;... Output: fields 0..29 at that point, then
   30 "qv|" and 31 "psf|" with the curve at the speed through the point: 15 points from free blowing
   down to no flow (flow m3/h, static pressure Pa). */
int GET_FAN_CURVE(const char *input, char **buffer)
{
    char v[64], *b = buffer_of(buffer);
    const ebm_fan *f = find(fl_field(input, ';', 0, v, sizeof v));
    double rho, ps, q, n, qf, p, pd, pw;
    size_t k = 0, i;
    int j;
    locale_t old;
    if (!f) { b[0] = 0; return 1; }
    old = uselocale(fl_c_locale());
    rho = fl_num(fl_field(input, ';', 3, v, sizeof v));
    if (rho <= 0) rho = 1.2;
    ps = fl_num(fl_field(input, ';', 6, v, sizeof v));
    q = fl_num(fl_field(input, ';', 7, v, sizeof v));
    n = point_fields(f, q, ps, rho, b, &k);
    qf = fl_qfree(&shape, f->d, n);
    for (i = 0; i < 2; i++)
    {
        k += snprintf(b + k, BUF - k, i ? "psf" : "qv");
        for (j = 14; j >= 0; j--)
        {
            fl_point(&shape, f->d, n, qf * j / 14, rho, &p, &pd, &pw);
            k += snprintf(b + k, BUF - k, "|%.1f", i ? (j == 14 ? 0 : p) : qf * j / 14 * 3600);
        }
        k += snprintf(b + k, BUF - k, ";");
    }
    for (i = 0; b[i]; i++) if (b[i] == '.') b[i] = sep;
    uselocale(old);
    return n > f->nmax ? -2 : 0;
}
