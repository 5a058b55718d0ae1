/*
 * Lists the unit sizes as a public enum. No member has an explicit value, so each is numbered from
 * zero in declared order.
 */
namespace QuavaVio {
    public enum AhuSize {
        vp10,
        vp20,
        vp30,
        vp40,
        vp50,
        vp60,
        vp70,
        vp80,
        vp90,
        /// <summary>
        /// The number comes from the member's position, not from the digits in its name: vp12 is 9,
        /// right after vp90.
        /// </summary>
        vp12,
        vp22,
        vp32,
        vp42,
        vp52,
        vp62,
        vp72,
        vp82,
        vp92,
        vp102,
        d400,
        d450,
        d600,
        d700,
        d800,
        d1200,
        d1300,
        d1500,
        d1600,
    }
}
