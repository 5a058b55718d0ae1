/* Stand-in for FANselect.dll, Ziehl-Abegg's fan selection library (Windows only, not to be had here).
   It serves the one entry point ZAJsonRequestW: a request in JSON-like text (UTF-16, keys and values in
   single quotes) and a UTF-16 JSON reply, valid until the next call on the same thread.
   Commands: create_session; select (duty point psf [Pa], qv [m3/h], article_no, air_density) with the keys
   of 001 SelleRo's ZaSelectJsonStruct (also 005 AKompakt's ZiehlAbegg); get_chart_data/air_performance with
   the curves MAX (maximum speed), MIN (20 % of it) and BP (through the duty point).
   The answers come from the fan laws (fanmodel.h) over the sample articles below: the fans that 001's
   FenrarixFan.db3 lists and the RH..C impellers of its ZiehlAbeggDB. Credentials are not checked. */
#include <stdint.h>
#include "fanmodel.h"

typedef struct { const char *art, *type; double d, nmax, volt, weight; } za_fan;

/* Sample data: motorised fans (volt > 0) and bare impellers (volt 0, speed limit of the impeller). */
static const za_fan fans[] = {
    { "116850", "GR31C-ZID.DG.CR", 0.315, 3600, 230, 9.5 },
    { "116852", "GR35C-ZID.DG.CR", 0.355, 3400, 230, 11 },
    { "116856", "GR40C-ZID.GG.CR", 0.400, 3000, 400, 16 },
    { "116860", "GR45C-ZID.GG.CR", 0.450, 2700, 400, 21 },
    { "116890", "GR50C-ZID.GH.CR", 0.500, 2450, 400, 27 },
    { "116892", "GR56C-ZID.GL.CR", 0.560, 2150, 400, 35 },
    { "113908VAR", "RH25C", 0.250, 5200, 0, 3 }, { "112262VAR", "RH25C", 0.250, 5700, 0, 3 },
    { "113909VAR", "RH28C", 0.280, 4700, 0, 4 }, { "112263VAR", "RH28C", 0.280, 5150, 0, 4 },
    { "113910VAR", "RH31C", 0.315, 4200, 0, 4 }, { "112264VAR", "RH31C", 0.315, 4600, 0, 6 },
    { "113911VAR", "RH35C", 0.355, 3750, 0, 5 }, { "112265VAR", "RH35C", 0.355, 4100, 0, 7 },
    { "113912VAR", "RH40C", 0.400, 3350, 0, 6 }, { "112275VAR", "RH40C", 0.400, 3650, 0, 9 },
    { "113914VAR", "RH45C", 0.450, 3000, 0, 9 }, { "112267VAR", "RH45C", 0.450, 3300, 0, 13 },
    { "113915VAR", "RH50C", 0.500, 2700, 0, 11 }, { "112268VAR", "RH50C", 0.500, 2950, 0, 18 },
    { "113916VAR", "RH56C", 0.560, 2400, 0, 14 }, { "112269VAR", "RH56C", 0.560, 2650, 0, 22 },
    { "113917VAR", "RH63C", 0.630, 2150, 0, 21 }, { "112270VAR", "RH63C", 0.630, 2350, 0, 36 },
};
static const fan_shape shape = { 0.55, 0.55 / (0.28 * 0.28), 0.025, 0.45 };
#define ETA_MOTOR 0.88

static __thread char out[8192];
static __thread uint16_t wout[8192];

/* Value of key:'value' in the request (empty when absent). */
static const char *arg(const char *req, const char *key, char *val, size_t size)
{
    const char *p = req;
    size_t n = strlen(key), k = 0;
    val[0] = 0;
    while ((p = strstr(p, key)) != NULL)
    {
        if ((p == req || strchr("{, '\"", p[-1])) && p[n] == ':' && (p[n + 1] == '\'' || p[n + 1] == '"'))
        {
            char q = p[n + 1];
            p += n + 2;
            while (*p && *p != q && k < size - 1) val[k++] = *p++;
            val[k] = 0;
            break;
        }
        p += n;
    }
    return val;
}

/* Electric input power (W) and current (A) of a fan for the shaft power pw. */
static double input_power(const za_fan *f, double pw) { return f->volt > 0 ? pw / ETA_MOTOR : pw; }
static double current(const za_fan *f, double pin)
{
    if (f->volt <= 0) return 0;
    return f->volt > 300 ? pin / (sqrt(3) * f->volt * 0.95) : pin / (f->volt * 0.95);
}

static int select_fan(const za_fan *f, double q, double ps, double rho, size_t len)
{
    double n = fl_speed(&shape, f->d, q, ps, rho), p, pd, pw, pin, lw5[8], lw6[8], lwa5, lwa6;
    double qb, pbs, pbd, pbw, rated, erp;
    int i, k;
    if (n <= 0 || n > f->nmax)
        return snprintf(out + len, sizeof out - len, "{\"TYPE\":\"%s\",\"ZA_N\":0,\"ZA_NMAX\":%.0f}", f->type, f->nmax);
    fl_point(&shape, f->d, n, q, rho, &p, &pd, &pw);
    pin = input_power(f, pw);
    fl_sound(q, p + pd, lw5, lw6, &lwa5, &lwa6);
    /* rated input: the largest shaft power at maximum speed (at free blowing); ErP grade at the best point */
    fl_point(&shape, f->d, f->nmax, fl_qfree(&shape, f->d, f->nmax), rho, &pbs, &pbd, &pbw);
    rated = input_power(f, pbw);
    qb = fl_phi_best(&shape) * fl_area(f->d) * fl_tip(f->d, f->nmax);
    fl_point(&shape, f->d, f->nmax, qb, rho, &pbs, &pbd, &pbw);
    erp = fl_erp_grade(100 * qb * pbs / input_power(f, pbw), input_power(f, pbw));
    k = snprintf(out + len, sizeof out - len,
        "{\"TYPE\":\"%s\",\"ZA_N\":%.1f,\"ZA_NMAX\":%.0f,\"ZA_PL\":%.1f,\"ZA_ETAF_L\":%.2f,\"ZA_ETASF_L\":%.2f,"
        "\"ZA_PF\":%.1f,\"ZA_PD\":%.1f,\"ZA_PSYS\":%.1f,\"ZA_I\":%.3f,\"ZA_ETAF_SYS\":%.2f,\"ZA_ETASF_SYS\":%.2f,"
        "\"ZA_LWA5\":%.1f,\"ZA_LWA6\":%.1f,\"NOMINAL_VOLTAGE\":%.0f,\"POWER_INPUT_KW\":%.3f,\"MAX_CURRENT\":%.2f,"
        "\"MIN_CURRENT\":0,\"ZA_SFP\":%.1f,\"ERP_N_STAT\":%.1f,\"KFACTOR\":%.0f,\"ZA_WEIGHT\":%.1f,\"CALC_LW5_OKT\":\"",
        f->type, n, f->nmax, pw, 100 * q * (p + pd) / pw, 100 * q * p / pw, p + pd, pd, pin, current(f, pin),
        100 * q * (p + pd) / pin, 100 * q * p / pin, lwa5, lwa6, f->volt, rated / 1000, current(f, rated),
        q > 0 ? pin / q : 0, erp, 0.11 * f->d * 100 * f->d * 100, f->weight);
    for (i = 0; i < 8; i++)
        k += snprintf(out + len + k, sizeof out - len - k, i ? ",%.1f" : "%.1f", lw5[i]);
    k += snprintf(out + len + k, sizeof out - len - k, "\",\"CALC_LW6_OKT\":\"");
    for (i = 0; i < 8; i++)
        k += snprintf(out + len + k, sizeof out - len - k, i ? ",%.1f" : "%.1f", lw6[i]);
    return k + snprintf(out + len + k, sizeof out - len - k, "\"}");
}

/* One curve at the speed n: 15 points from no flow to free blowing, flow in m3/h. */
static int curve(const za_fan *f, const char *id, double n, double rho, size_t len)
{
    double qf = fl_qfree(&shape, f->d, n), p, pd, pw;
    int i, k = snprintf(out + len, sizeof out - len, "{\"ID\":\"%s\",\"DATA\":[", id);
    for (i = 0; i < 15; i++)
    {
        double q = qf * i / 14;
        fl_point(&shape, f->d, n, q, rho, &p, &pd, &pw);
        k += snprintf(out + len + k, sizeof out - len - k, "%s{\"QV\":%.1f,\"PSF\":%.1f}", i ? "," : "",
                      q * 3600, i == 14 ? 0 : p);
    }
    return k + snprintf(out + len + k, sizeof out - len - k, "]}");
}

const uint16_t *ZAJsonRequestW(const uint16_t *wreq)
{
    char req[4096], cmd[64], art[64], val[64];
    double q, ps, rho;
    const za_fan *f = NULL;
    size_t i, k;
    locale_t old = uselocale(fl_c_locale());
    for (i = 0; wreq && wreq[i] && i < sizeof req - 1; i++)
        req[i] = wreq[i] < 128 ? (char)wreq[i] : '?';
    req[i] = 0;
    arg(req, "cmd", cmd, sizeof cmd);
    arg(req, "article_no", art, sizeof art);
    for (i = 0; i < sizeof fans / sizeof fans[0]; i++)
        if (strcmp(fans[i].art, art) == 0) f = &fans[i];
    q = fl_num(arg(req, "qv", val, sizeof val)) / 3600;
    ps = fl_num(arg(req, "psf", val, sizeof val));
    rho = fl_num(arg(req, "air_density", val, sizeof val));
    if (rho <= 0) rho = 1.2;

    if (strcmp(cmd, "create_session") == 0)
        snprintf(out, sizeof out, "{\"STATUS\":\"OK\",\"SESSIONID\":\"%lx\"}", (unsigned long)(uintptr_t)out);
    else if ((strcmp(cmd, "select") == 0 || strcmp(cmd, "get_chart_data") == 0) && f == NULL)
        snprintf(out, sizeof out, "{\"ERROR\":\"unknown article_no '%s'\"}", art);
    else if (strcmp(cmd, "select") == 0)
        select_fan(f, q, ps, rho, 0);
    else if (strcmp(cmd, "get_chart_data") == 0)
    {
        k = snprintf(out, sizeof out, "{\"CHART_DATA\":{\"CURVES\":[");
        k += curve(f, "MAX", f->nmax, rho, k);
        out[k++] = ',';
        k += curve(f, "MIN", 0.2 * f->nmax, rho, k);
        out[k++] = ',';
        k += curve(f, "BP", fl_speed(&shape, f->d, q, ps, rho), rho, k);
        snprintf(out + k, sizeof out - k, "]}}");
    }
    else
        snprintf(out, sizeof out, "{\"ERROR\":\"unknown cmd '%s'\"}", cmd);
    for (i = 0; out[i] && i < sizeof wout / sizeof wout[0] - 1; i++)
        wout[i] = (unsigned char)out[i];
    wout[i] = 0;
    uselocale(old);
    return wout;
}
