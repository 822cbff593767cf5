/*
 * Checks the speed-ramp helpers of Culc_PCL_dll against each other. For each card type and ramp,
 * IniReg's register values feed culc_UR, culc_TIME, culc_PLS, culc_AccRate and culc_FL, and each
 * derived value must give back the value it came from within a small margin. make_RMD_value must
 * also keep the direction flag apart for every ramp.
 */
using System;
using Culc_PCL;
using Xunit;

namespace Tests
{
    public class CulcPclTests
    {
        // Card types, linear and S ramp (4 has its own ramp formula).
        [Theory]
        [InlineData(0, 0)] [InlineData(0, 1)] [InlineData(2, 1)] [InlineData(3, 1)] [InlineData(4, 0)]
        [InlineData(4, 1)] [InlineData(5, 0)] [InlineData(5, 1)] [InlineData(10, 1)]
        public void RateTimePulsesAndStartSpeedUndoEachOther(int type, int accel)
        {
            double rmg = 0, clk = 0, clk2 = 0; int cpu = 0, updw = 0, maxUp = 0, maxDw = 0;
            Culc_PCL_dll.IniReg(type, ref rmg, ref clk, ref clk2, ref cpu, ref updw, ref maxUp, ref maxDw);
            // IniReg can leave clk2 at zero for some types, so a fixed value is put in before
            // culc_UR and culc_TIME use it.
            if (clk2 == 0) clk2 = 19660.8;

            int ed = 2000, st = 200;
            // A rate is derived for a 1000 ms ramp from 200 to 2000 pps, and culc_TIME must turn
            // it back into 1000 ms within 1%.
            int ur = Culc_PCL_dll.culc_UR(type, clk2, 1000, ed, st, accel);
            double time = Culc_PCL_dll.culc_TIME(type, ed, st, ur, clk2, accel);
            Assert.InRange(time, 990, 1010);

            // The pulse count from that rate must give back the rate within 1% and the start speed
            // of 200 within 10%.
            int pls = Culc_PCL_dll.culc_PLS(type, ur, rmg, ed, st, accel);
            double rate = Culc_PCL_dll.culc_AccRate(type, rmg, pls, ed, st, accel);
            Assert.InRange(rate, ur * 0.99, ur * 1.01);
            double fl = Culc_PCL_dll.culc_FL(type, pls, ur, rmg, ed, accel);
            Assert.InRange(fl, st * 0.9, st * 1.1);
        }

        [Fact]
        public void Type4StartSpeedSolvesItsOwnPulseFormula()
        {
            // Type 4 is checked on its own numbers: the pulse count for a ramp from 1000 to 10000
            // must give back a start speed of 1000 within 1%.
            int pls = Culc_PCL_dll.culc_PLS(4, 545, 299, 10000, 1000, 1);
            Assert.InRange(Culc_PCL_dll.culc_FL(4, pls, 545, 299, 10000, 1), 990, 1010);
        }

        // The direction keeps its bit whatever ramp is chosen.
        [Theory]
        [InlineData(0)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(10)]
        public void RmdValueKeepsTheDirection(int type)
        {
            // For each of the three set types, flipping only the direction flag must change the
            // value.
            for (int setType = 0; setType <= 2; setType++)
                Assert.NotEqual(Culc_PCL_dll.make_RMD_value(type, setType, false),
                                Culc_PCL_dll.make_RMD_value(type, setType, true));
        }
    }
}
