/*
 * Maps a time within a duration to an eased value: ApplyEasing turns time into a fraction x,
 * Progress bends x along the chosen curve, and the result scales change onto start. The power
 * curves share In, Out and InOut, and every bounce type is built from OutBounce by mirroring or
 * halving. x is not clamped, so a time past the duration carries a curve beyond its end.
 */
using System;

public static class Easing
{
    /// <summary>
    /// The value at time of an ease from start by change over duration. Each type but Punch goes
    /// from start at time 0 to start + change at the duration; Punch swings about start and comes
    /// back to it.
    /// </summary>
    public static float ApplyEasing(EASE_TYPE type, float start, float change, float time, float duration)
    {
        // With a duration of 0 or less, x is 1, the end of the curve. Worked: start 0, change 10,
        // time 0.25, duration 0.5 with EaseOutQuad gives x = 0.5, Out gives 1 − 0.5² = 0.75, and
        // the result is 7.5.
        double x = duration > 0 ? time / duration : 1;
        return start + change * (float)Progress(type, x);
    }

    private static double Progress(EASE_TYPE type, double x)
    {
        // c2 and c3 are derived from c1 for the Back curves; c4 and c5 set the periods, in
        // radians, of the elastic sine waves.
        const double c1 = 1.70158, c2 = c1 * 1.525, c3 = c1 + 1;
        const double c4 = 2 * Math.PI / 3, c5 = 2 * Math.PI / 4.5;
        switch (type)
        {
            case EASE_TYPE.EaseInQuad: return In(x, 2);
            case EASE_TYPE.EaseOutQuad: return Out(x, 2);
            case EASE_TYPE.EaseInOutQuad: return InOut(x, 2);
            case EASE_TYPE.EaseInCubic: return In(x, 3);
            case EASE_TYPE.EaseOutCubic: return Out(x, 3);
            case EASE_TYPE.EaseInOutCubic: return InOut(x, 3);
            case EASE_TYPE.EaseInQuart: return In(x, 4);
            case EASE_TYPE.EaseOutQuart: return Out(x, 4);
            case EASE_TYPE.EaseInOutQuart: return InOut(x, 4);
            case EASE_TYPE.EaseInQuint: return In(x, 5);
            case EASE_TYPE.EaseOutQuint: return Out(x, 5);
            case EASE_TYPE.EaseInOutQuint: return InOut(x, 5);
            case EASE_TYPE.EaseInSine: return 1 - Math.Cos(x * Math.PI / 2);
            case EASE_TYPE.EaseOutSine: return Math.Sin(x * Math.PI / 2);
            case EASE_TYPE.EaseInOutSine: return -(Math.Cos(Math.PI * x) - 1) / 2;
            // The guards are needed because 2^(10x−10) at x = 0 is about 0.001 rather than 0, and
            // 1 − 2^(−10x) at x = 1 falls short of 1 by the same amount.
            case EASE_TYPE.EaseInExpo: return x <= 0 ? 0 : Math.Pow(2, 10 * x - 10);
            case EASE_TYPE.EaseOutExpo: return x >= 1 ? 1 : 1 - Math.Pow(2, -10 * x);
            case EASE_TYPE.EaseInOutExpo:
                if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
                return x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;
            case EASE_TYPE.EaseInCirc: return 1 - Math.Sqrt(1 - x * x);
            case EASE_TYPE.EaseOutCirc: return Math.Sqrt(1 - (x - 1) * (x - 1));
            case EASE_TYPE.EaseInOutCirc:
                return x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2;
            case EASE_TYPE.EaseInBounce: return 1 - OutBounce(1 - x);
            case EASE_TYPE.EaseOutBounce: return OutBounce(x);
            case EASE_TYPE.EaseInOutBounce: return x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2;
            case EASE_TYPE.EaseInElastic:
                // Without the guards, each elastic formula lands about a thousandth away from 0 or
                // 1 at one end; the guards pin both ends exactly.
                if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
                return -Math.Pow(2, 10 * x - 10) * Math.Sin((x * 10 - 10.75) * c4);
            case EASE_TYPE.EaseOutElastic:
                if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
                return Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * c4) + 1;
            case EASE_TYPE.EaseInOutElastic:
                if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
                return x < 0.5
                    ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
                    : Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1;
            // Back dips below start before rising: at x = 0.5, EaseInBack gives 2.70158·0.125 −
            // 1.70158·0.25 ≈ −0.088.
            case EASE_TYPE.EaseInBack: return c3 * x * x * x - c1 * x * x;
            case EASE_TYPE.EaseOutBack: return 1 + c3 * Math.Pow(x - 1, 3) + c1 * Math.Pow(x - 1, 2);
            case EASE_TYPE.EaseInOutBack:
                return x < 0.5
                    ? Math.Pow(2 * x, 2) * ((c2 + 1) * 2 * x - c2) / 2
                    : (Math.Pow(2 * x - 2, 2) * ((c2 + 1) * (x * 2 - 2) + c2) + 2) / 2;
            case EASE_TYPE.Punch:
                // A swing that dies away: three waves, the amplitude falling to nothing at the end.
                if (x <= 0 || x >= 1) return 0;
                // At x = 1/12 this gives sin(π/2)·11/12 ≈ 0.92; by x = 0.5 it is back at 0.
                return Math.Sin(x * Math.PI * 6) * (1 - x);
            default:
                return x;
        }
    }

    private static double In(double x, int power) { return Math.Pow(x, power); }

    private static double Out(double x, int power) { return 1 - Math.Pow(1 - x, power); }

    private static double InOut(double x, int power)
    {
        // With power 2, x = 0.25 gives 2·0.0625 = 0.125 and x = 0.75 gives 1 − 0.5²/2 = 0.875; the
        // two halves meet at 0.5.
        return x < 0.5 ? Math.Pow(2, power - 1) * Math.Pow(x, power) : 1 - Math.Pow(-2 * x + 2, power) / 2;
    }

    private static double OutBounce(double x)
    {
        const double n1 = 7.5625, d1 = 2.75;
        // Each branch is a parabola; in the later ones, x -= shifts x to the arc's centre before
        // the right-hand x is read, so the shifted value is squared. At x = 1 the last branch
        // gives 7.5625·(0.125/2.75)² + 0.984375 = 1.
        if (x < 1 / d1) return n1 * x * x;
        if (x < 2 / d1) return n1 * (x -= 1.5 / d1) * x + 0.75;
        if (x < 2.5 / d1) return n1 * (x -= 2.25 / d1) * x + 0.9375;
        return n1 * (x -= 2.625 / d1) * x + 0.984375;
    }
}
