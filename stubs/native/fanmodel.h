/* Shared by the fan DLL stand-ins of this folder (FANselect.dll, EbmPapstFan.dll, aeobb32.dll): the fan
   laws over a dimensionless centrifugal impeller characteristic, the parsing of numbers written in any
   culture, and the octave-band sound estimate. The makers' own fan data are not in the repository; every
   fan the stand-ins know is a sample described by its diameter, its speed limit and a shape below.

   Shape: static pressure coefficient psi = psi0 - c*phi^2, shaft power coefficient lambda = lam0 + lam1*phi,
   with phi = Q / (A*u), psi = dp / (rho/2*u^2), lambda = P / (rho/2*u^3*A), A = pi*D^2/4, u = pi*D*n/60.
   The dynamic pressure is taken over the impeller eye area A, so psi_dyn = phi^2. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <locale.h>

typedef struct { double psi0, c, lam0, lam1; } fan_shape;

#define FL_PI 3.14159265358979323846

static double fl_area(double d) { return FL_PI * d * d / 4; }
static double fl_tip(double d, double n) { return FL_PI * d * n / 60; }

/* Speed (rpm) at which the fan gives the static pressure ps (Pa) at the flow q (m3/s). */
static double fl_speed(const fan_shape *s, double d, double q, double ps, double rho)
{
    double a = fl_area(d);
    double u2 = (ps + rho / 2 * s->c * (q / a) * (q / a)) / (rho / 2 * s->psi0);
    return u2 > 0 ? 60 * sqrt(u2) / (FL_PI * d) : 0;
}

/* Static and dynamic pressure (Pa) and shaft power (W) at the flow q (m3/s) and speed n (rpm). */
static void fl_point(const fan_shape *s, double d, double n, double q, double rho,
                     double *ps, double *pd, double *pw)
{
    double a = fl_area(d), u = fl_tip(d, n), phi = u > 0 ? q / (a * u) : 0;
    *ps = rho / 2 * u * u * (s->psi0 - s->c * phi * phi);
    *pd = rho / 2 * (q / a) * (q / a);
    *pw = (s->lam0 + s->lam1 * phi) * rho / 2 * u * u * u * a;
}

/* Flow (m3/s) at which the static pressure falls to zero at the speed n. */
static double fl_qfree(const fan_shape *s, double d, double n)
{
    return sqrt(s->psi0 / s->c) * fl_area(d) * fl_tip(d, n);
}

/* Flow coefficient of the best static efficiency, found on a fine grid of the characteristic. */
static double fl_phi_best(const fan_shape *s)
{
    double best = 0, eta = -1, phi;
    for (phi = 0.001; phi < sqrt(s->psi0 / s->c); phi += 0.001)
    {
        double e = phi * (s->psi0 - s->c * phi * phi) / (s->lam0 + s->lam1 * phi);
        if (e > eta) { eta = e; best = phi; }
    }
    return best;
}

/* Octave-band sound power 63 Hz..8 kHz (dB) from flow (m3/s) and total pressure (Pa):
   Lw = 37 + 10 lg q + 20 lg pt, spread over the bands by a typical centrifugal spectrum; the
   outlet side (lw6) lies 2 dB above the inlet side (lw5). A-weighted sums go to lwa5/lwa6. */
static void fl_sound(double q, double pt, double lw5[8], double lw6[8], double *lwa5, double *lwa6)
{
    static const double spread[8] = { -9, -7, -6, -7, -9, -12, -16, -21 };
    static const double aw[8] = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };
    double total = (q > 0 && pt > 0) ? 37 + 10 * log10(q) + 20 * log10(pt) : 0, s5 = 0, s6 = 0;
    int i;
    for (i = 0; i < 8; i++)
    {
        lw5[i] = total > 0 ? total + spread[i] : 0;
        lw6[i] = total > 0 ? lw5[i] + 2 : 0;
        s5 += pow(10, (lw5[i] + aw[i]) / 10);
        s6 += pow(10, (lw6[i] + aw[i]) / 10);
    }
    *lwa5 = total > 0 ? 10 * log10(s5) : 0;
    *lwa6 = total > 0 ? 10 * log10(s6) : 0;
}

/* EU 327/2011 efficiency grade N of a backward-curved fan without housing (static, category A),
   from the static efficiency (%) and the electric input power (W) at the best point. */
static double fl_erp_grade(double eta_percent, double pin)
{
    double kw = pin / 1000;
    if (kw <= 0) return 0;
    return eta_percent - (kw <= 10 ? 4.56 * log(kw) - 10.5 : 1.1 * log(kw) - 2.6);
}

/* The C locale, taken by every entry point for the time of a call (uselocale), so that printf and strtod
   use '.' whatever locale the host process has set. */
static locale_t fl_c_locale(void)
{
    static locale_t c;
    if (!c) c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    return c;
}

/* A number as a .NET host writes it in its current culture: '.' or ',' as decimal separator. */
static double fl_num(const char *s)
{
    char buf[64];
    size_t i;
    for (i = 0; s && s[i] && i < sizeof buf - 1; i++)
        buf[i] = s[i] == ',' ? '.' : s[i];
    buf[i] = 0;
    return strtod(buf, NULL);
}

/* The n-th field (from 0) of a text split by sep, copied into out (empty when absent). */
static const char *fl_field(const char *s, char sep, int n, char *out, size_t size)
{
    size_t k = 0;
    while (s && *s && n > 0) { if (*s++ == sep) n--; }
    while (s && *s && *s != sep && k < size - 1) out[k++] = *s++;
    out[k] = 0;
    return out;
}
