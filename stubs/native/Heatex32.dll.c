/* Stand-in for Heatex32.dll, the plate heat exchanger rating library of 005 AKompakt (Windows only, not
   to be had here), with its one entry point GET_CALCULATION (imported as GET_CALC_HEATEX). It rates a
   plate exchanger for real: laminar flow between parallel plates, epsilon-NTU for counterflow ("CF"),
   crossflow ("X") or an enthalpy (membrane) counterflow plate ("ER"), condensation on the exhaust side.

   model  "type;plate length mm;plate width mm;stack height mm;plate gap mm", e.g. "CF;600;300;400;2.5".
   in[]   0 supply flow m3/h; 1 exhaust flow m3/h; 2 supply in C; 3 supply in %RH; 4 exhaust in C;
          5 exhaust in %RH; 6 pressure Pa.
   out[]  0 supply out C; 1 supply out %RH; 2 exhaust out C; 3 exhaust out %RH; 4 supply pressure drop Pa;
          5 exhaust pressure drop Pa; 6 supply temperature efficiency %; 7 exhaust temperature efficiency %;
          8 sensible capacity kW; 9 condensate kg/h; 10 supply face velocity m/s; 11 exhaust face velocity
          m/s; 12 supply humidity efficiency %; 13 total capacity kW.
   units  in: 1 = SI; mode in: 0 = rating; error out: 0 ok, 1 unknown model, 2 input out of range;
   count  out: the number of out[] values written (14). */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static double psat(double t) { return 611.2 * exp(17.62 * t / (243.12 + t)); }
static double xof(double t, double rh, double p) { double pw = rh / 100 * psat(t); return 0.622 * pw / (p - pw); }
static double rhof(double t, double x, double p) { double r = 100 * p * x / (0.622 + x) / psat(t); return r > 100 ? 100 : r; }

/* Pressure drop of one side: Poiseuille flow between plates plus entry and exit losses. */
static double drop(double v, double len, double gap)
{
    return 12 * 1.8e-5 * len * v / (gap * gap) + 1.5 * 1.2 * v * v / 2;
}

void GET_CALCULATION(unsigned char *units, unsigned char *mode, const double *in, const char *model,
                     unsigned char *error, unsigned char *count, double *out)
{
    char type[8] = "";
    double len, width, stack, gap, qs, qe, ts, te, xs, xe, p, ms, me, cs, ce, cmin, cr, ntu, eps, area, u, q;
    double vs, ve, face, cond = 0, xso, xeo, teo, tso;
    *count = 0;
    if (!model || sscanf(model, "%7[^;];%lf;%lf;%lf;%lf", type, &len, &width, &stack, &gap) != 5 || gap <= 0
        || (strcmp(type, "CF") && strcmp(type, "X") && strcmp(type, "ER")))
    {
        *error = 1;
        return;
    }
    qs = in[0] / 3600; qe = in[1] / 3600; ts = in[2]; te = in[4]; p = in[6] > 0 ? in[6] : 101325;
    if (qs <= 0 || qe <= 0 || in[3] < 0 || in[3] > 100 || in[5] < 0 || in[5] > 100)
    {
        *error = 2;
        return;
    }
    len /= 1000; width /= 1000; stack /= 1000; gap /= 1000;
    xs = xof(ts, in[3], p); xe = xof(te, in[5], p);
    ms = 1.2 * qs; me = 1.2 * qe;
    cs = ms * (1006 + 1860 * xs); ce = me * (1006 + 1860 * xe);
    cmin = cs < ce ? cs : ce; cr = cmin / (cs < ce ? ce : cs);

    /* Laminar between plates: Nu = 7.54 on the hydraulic diameter 2*gap, both sides alike. */
    area = stack / gap * len * width;
    u = 7.54 * 0.026 / (2 * gap) / 2;
    ntu = u * area / cmin;
    if (strcmp(type, "X") == 0)
        eps = 1 - exp(pow(ntu, 0.22) / cr * (exp(-cr * pow(ntu, 0.78)) - 1));
    else
        eps = fabs(1 - cr) < 1e-9 ? ntu / (1 + ntu) : (1 - exp(-ntu * (1 - cr))) / (1 - cr * exp(-ntu * (1 - cr)));
    q = eps * cmin * (te - ts);
    tso = ts + q / cs; teo = te - q / ce;
    xso = xs; xeo = xe;
    if (strcmp(type, "ER") == 0)
    {
        /* The membrane passes moisture with 70 % of the heat transfer effectiveness. */
        double m = 0.7 * eps * (me < ms ? me : ms) * (xe - xs);
        xso = xs + m / ms; xeo = xe - m / me;
    }
    else if (xeo > xof(teo, 100, p))
    {
        /* Exhaust cooled below its dew point: the surplus condenses and its heat goes to the supply,
           at most up to the exhaust inlet temperature. */
        double x2 = xof(teo, 100, p);
        cond = me * (xeo - x2);
        tso = fmin(tso + cond * 2.5e6 / cs, te);
        xeo = x2;
    }
    face = width * stack / 2;
    vs = qs / face; ve = qe / face;
    out[0] = tso; out[1] = rhof(tso, xso, p);
    out[2] = teo; out[3] = rhof(teo, xeo, p);
    out[4] = drop(vs, len, gap); out[5] = drop(ve, len, gap);
    out[6] = te != ts ? 100 * (tso - ts) / (te - ts) : 0;
    out[7] = te != ts ? 100 * (te - teo) / (te - ts) : 0;
    out[8] = cs * (tso - ts) / 1000;
    out[9] = cond * 3600;
    out[10] = vs; out[11] = ve;
    out[12] = xe != xs ? 100 * (xso - xs) / (xe - xs) : 0;
    out[13] = ms * ((1.006 * tso + xso * (2501 + 1.86 * tso)) - (1.006 * ts + xs * (2501 + 1.86 * ts)));
    *error = 0;
    *count = 14;
    (void)units; (void)mode;
}
