/*
 * Static helpers that turn motion settings (start rate st, end rate ed, time, pulse count) into
 * the register values a motion control card needs, and back again. Each method is chosen per card
 * by the integer PCL_TYPE, and the same codes (0 to 5 and 10) are tested in every method, so a new
 * card type has to be added to each branch chain. IniReg supplies the card constants RMG and
 * SysClk2 that the caller then passes into the calculation methods. culc_UR and culc_TIME are
 * inverses of each other, and culc_PLS is inverted by culc_FL (solving for st) and culc_AccRate
 * (solving for the rate). No state is kept between calls.
 */
using System;

namespace Culc_PCL
{
    /// <summary>
    /// Has no fields; every member is static and works only on its arguments.
    /// </summary>
    public class Culc_PCL_dll
    {
        //================================================================================================
        //	IniReg (モーションコントロールカードの、初期化情報を取り出す)
        //	input:	PCL_TYPE 
        //	output	RMG 
        //			SysClk
        //			SysClk
        //			SysClk2
        //			CpuType
        //			UpDwType
        //			Max_UpRate
        //			Max_DwRate
        //
        // RMチャネルグループの数とモーションコントロールカードのシステムクロックを、カードタイプから取り出す
        //================================================================================================
        public static int IniReg(int PCL_TYPE, ref double RMG, ref double SysClk, ref double SysClk2, ref int CpuType, ref int UpDwType, ref int Max_UpRate, ref int Max_DwRate)
        {
            // For PCL_TYPE values other than 0 to 5 and 10, no branch runs, so every ref argument
            // keeps whatever value the caller passed in.
            if (PCL_TYPE == 0)
            {	// PCLS-2320  , 20482002(0x13420492)  1ch,2ch
                RMG = 299;
                SysClk = 19.6608e6;
                // SysClk2 is the clock divided by 1000, for example 19.6608e6 becomes 19660.8. The
                // calculation methods multiply or divide time by it, so a time in milliseconds
                // corresponds to clock counts.
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 1)
            {	// PCL-2310   , 20474011(0x134116DB)	1ch
                RMG = 299;
                SysClk = 19.6608e6;
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                RMG = 1199;
                SysClk = 19.6608e6;
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                RMG = 600;
                SysClk = 9.8304e6;
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 1;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                RMG = 1199;
                SysClk = 9.8304e6;
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                RMG = 199;
                SysClk = 40e6;
                SysClk2 = SysClk / 1000.0;
                CpuType = 0;
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            else if (PCL_TYPE == 10)
            {	// PCLS-2320(DIFF)(1048576) , 20482002(0x13420492)  1ch
                RMG = 299;
                SysClk = 9.8304e6;
                SysClk2 = SysClk / 1000.0;
                // Only this type sets CpuType to 1. Types 0 to 5 all set it to 0.
                CpuType = 1;	// CPU Type 1. CLRSTがない
                UpDwType = 0;
                Max_UpRate = 65535;
                Max_DwRate = 65535;
            }
            // Echoes the input PCL_TYPE unchanged, even when no branch matched, so the return
            // value does not show whether the type was known.
            return (PCL_TYPE);
        }
        //
        //================================================================================================
        // 繰り返し周波数(UR) の 算出 
        // input:	PCL_TYPE 
        //			SysClk2
        //			Time	
        //			ed		
        //			st		
        //			AccelerationType
        // Outpu: int
        //================================================================================================
        //
        public static int culc_UR(int PCL_TYPE, double SysClk2, double Time, int ed, int st, int AccelerationType)
        {
            int temp_UR = 0;
            int ch2_up = 1;
            int di = 1;

            // Maps AccelerationType to a multiplier: 0 gives 1, and any other value gives 2.
            if (AccelerationType == 0) AccelerationType = 1;
            else AccelerationType = 2;   // 台形加速度(AccelerationType = 1)の時は2倍する

            // ch2_up is a per-card divisor of clock counts. Type 10 and unlisted types keep ch2_up
            // = 1 and di = 1. Type 3 drops the -1 offset (di = 0) to match temp_ur = 0 in
            // culc_TIME.
            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {  // PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                ch2_up = 4;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                ch2_up = 2;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                ch2_up = 1;
                di = 0;
            }
            else if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                ch2_up = 2;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                ch2_up = 8;
            }

            // Solves Time = (ed - st) * (UR + di) * ch2_up * factor / SysClk2 for UR, and the int
            // cast truncates toward zero. ed must differ from st, otherwise the integer divisor is
            // zero. Example for type 0: SysClk2 19660.8, Time 100, ed 1000, st 100,
            // AccelerationType 0 gives 1966080 / 3600 - 1 = 545.13, so 545.
            temp_UR = (int)(SysClk2 * Time / ((ed - st) * ch2_up * AccelerationType) - di);  // 変数型が違うので、でかいはず。カット
            return (temp_UR);
        }

        //================================================================================================
        //	パルス数の計算 
        //================================================================================================
        public static int culc_PLS(int PCL_TYPE, int UR, double RMG, int ed, int st, int AccelerationType)
        {
            // Doubling factor for non-zero AccelerationType. It reaches ch2_up only in the
            // branches below that multiply by it, so for type 10 and unlisted types it has no
            // effect.
            double di = 1;
            if (AccelerationType != 0) di = 2;	// 台形加速度の場合は2倍する

            int temp_PLS = 0;
            double ch2_up = 1;
            double temp_di = 1;
            // Gain 65536 and ch2_up 1 stay in force for type 10 and any unlisted type.
            double Gain = 65536;

            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {  // PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                Gain = 32768;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                Gain = 16384;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                Gain = 16384;
                ch2_up = ch2_up * di;
                temp_di = 0;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                Gain = 50000;
                ch2_up = ch2_up * di;
            }

            // Type 4 uses its own closed forms with the fixed constants 8192 and 4096 instead of
            // Gain and ch2_up.
            if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                if (AccelerationType == 0)
                {
                    // (ed + st - 0.5) * (ed - st) is the quantity that culc_FL sets equal to pls /
                    // buf when it solves back for st.
                    temp_PLS = (int)((((double)ed + st - 0.5) * ((double)ed - st) * (UR + 1.0)) / ((RMG + 1) * 8192.0));
                }
                else
                {
                    // The non-zero AccelerationType variant uses (ed - st + 0.25) and a divisor
                    // half as large (4096), which culc_FL mirrors with B = 0.25.
                    temp_PLS = (int)((((double)ed + st) * ((double)ed - st + 0.25) * (UR + 1.0)) / ((RMG + 1) * 4096));
                }
            }
            else
            {
                // Pulses grow with ed² - st². Example for type 0: ed 1000, st 100, UR 545, RMG 299
                // gives 990000 * 546 / (300 * 32768) = 54.98, truncated to 54. st greater than ed
                // gives a negative count.
                temp_PLS = (int)((((double)ed * ed - (double)st * st) * (UR + temp_di) * ch2_up) / ((RMG + temp_di) * Gain));
            }
            return (temp_PLS);
        }
        //================================================================================================
        //	パルス数から時間を求める。
        //================================================================================================
        public static double culc_TIME(int PCL_TYPE, double ed, double st, double ur, double SysClk2, int AccelerationType)
        {
            double Time = 0;
            double temp_ur = 1;
            double temp_ai = 1;
            double temp_ac = 0;

            // The same 1-or-2 mapping as culc_UR. temp_ac adds a 0.25 offset to (ed - st) for
            // non-zero AccelerationType.
            if (AccelerationType == 0) AccelerationType = 1;
            else
            {
                AccelerationType = 2;
                temp_ac = 0.25;
            }

            // temp_ai equals culc_UR's ch2_up times the acceleration factor for each type, so the
            // two methods invert each other. Unlisted types keep temp_ai = 1.
            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {  // PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                temp_ai = 4 * AccelerationType;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                temp_ai = 2 * AccelerationType;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                temp_ur = 0;
                temp_ai = AccelerationType;
            }
            else if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                temp_ai = 2 * AccelerationType;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                temp_ai = 8 * AccelerationType;
            }
            else if (PCL_TYPE == 10)
            {	// PCLS-2320(DIFF)(1048576) , 20482002(0x13420492)  1ch
                temp_ai = AccelerationType;
            }

            // The inverse of culc_UR. Continuing its example (type 0, AccelerationType 0): (1000 -
            // 100) * (545 + 1) * 4 / 19660.8 = 99.98, close to the 100 passed in; the gap comes
            // from UR truncation. A SysClk2 of zero divides by zero.
            Time = (ed - st + temp_ac) * (ur + temp_ur) * temp_ai / SysClk2;	//inta.c

            return (Time);
        }
        //================================================================================================
        //	加速度 (FL)を算出
        //================================================================================================
        public static double culc_FL(int PCL_TYPE, int pls, double rdr, double RMG, double ed, int AccelerationType)
        {
            // Uses the same per-type Gain, ch2_up and temp_di choices as culc_PLS, so the two
            // formulas stay inverse.
            double di = 1;
            if (AccelerationType != 0)
            {	// 台形加速度の場合は2倍する
                di = 2;
            }

            double Kal_FlaRate = 0;
            double ch2_up = 1;
            double temp_di = 1;
            double Gain = 65536;

            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {  // PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                Gain = 32768;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                Gain = 16384;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                Gain = 16384;
                ch2_up = ch2_up * di;	// 台形加速度の場合は2倍
                temp_di = 0;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                Gain = 50000;
                ch2_up = ch2_up * di;
            }

            // For type 4, rearranges the matching culc_PLS formula into st² - B·st + C = 0 with A
            // = 1 and solves it with the quadratic formula.
            if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                double a, b;
                double buf = 1.0, A = 1.0, B = 0.5, C = 0.0;
                if (AccelerationType == 0)
                {	// for Trapezoidal curve
                    buf = ((rdr + 1.0) / ((RMG + 1.0) * 8192.0));	// for PCL-6620 
                    // C moves pls / buf and the ed terms to one side: pls / buf = ed² - st² -
                    // 0.5·ed + 0.5·st gives st² - 0.5·st + C = 0.
                    C = ((double)(pls) / buf - (ed * ed - 0.5 * ed));	/* Math */
                }
                else
                {			// for 'S' curve
                    buf = ((rdr + 1.0) / ((RMG + 1.0) * 4096.0));	// for PCL-6620 
                    B = 0.25;
                    C = ((double)(pls) / buf - (ed * ed + 0.25 * ed));	/* Math */
                }
                // a is the larger root and b the smaller, because the square root is non-negative.
                // A negative discriminant makes Math.Sqrt return NaN, and then every comparison
                // below is false and a (NaN) is returned.
                a = (B + System.Math.Sqrt(B * B - 4.0 * A * C)) / (2.0 * A);	/* Math */
                b = (B - System.Math.Sqrt(B * B - 4.0 * A * C)) / (2.0 * A);	/* Math */
                // Only when a is negative is b taken. Both remaining branches return a.
                if (a < 0)
                {
                    Kal_FlaRate = b;
                }
                else if (b < 0)
                {
                    Kal_FlaRate = a;
                }
                else
                {
                    Kal_FlaRate = a;
                }
            }
            else
            {
                // Solves culc_PLS for st: st = sqrt(ed² - pls * (RMG + temp_di) * Gain / ((rdr +
                // temp_di) * ch2_up)). Example for type 0: pls 54, rdr 545, RMG 299, ed 1000 gives
                // sqrt(1000000 - 972237.4) ≈ 166.6. A radicand below zero gives NaN.
                Kal_FlaRate = System.Math.Sqrt(ed * ed - pls * (RMG + temp_di) * Gain / ((rdr + temp_di) * ch2_up));
            }
            return (Kal_FlaRate);
        }
        //================================================================================================
        //	繰り返し周波数(UR)の算出 
        //	input : PCL_TYPE
        //			RMG
        //			pls
        //			ed
        //			st
        //			AccelerationType
        //	output: double
        //================================================================================================
        //
        public static double culc_AccRate(int PCL_TYPE, double RMG, int pls, double ed, double st, int AccelerationType)
        {
            double Accrate = 0;
            double ch2_up = 1;
            double temp_di = 1;
            double Gain = 65536;
            double di = 1;

            // Here the doubling is applied for every listed type including 4, while type 10 and
            // unlisted types keep ch2_up = 1 and Gain 65536.
            if (AccelerationType != 0) di = 2;	// 台形加速度の場合は2倍する

            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {  // PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                Gain = 32768;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 2)
            {   //PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                Gain = 16384;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115 , 80481001(0x13800211)     1ch
                Gain = 16384;
                ch2_up = ch2_up * di;	// 台形加速度の場合は2倍
                temp_di = 0;
            }
            else if (PCL_TYPE == 4)
            {   // PCL-6620 , 66202000(0x12000492)
                // Unlike culc_PLS, type 4 goes through the generic formula below with Gain 8192,
                // not its own quadratic form.
                Gain = 8192;
                ch2_up = ch2_up * di;
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                Gain = 50000;
                ch2_up = ch2_up * di;
            }
            // Solves the generic culc_PLS formula for the rate and returns it unrounded. Example
            // for type 0: pls 54, RMG 299, ed 1000, st 100 gives 530841600 / 990000 - 1 = 535.2.
            // Equal ed and st make the divisor zero.
            Accrate = ((double)(pls) * (RMG + temp_di) * Gain) / ((ed * ed - st * st) * ch2_up) - temp_di;
            return (Accrate);
        }
        //
        //================================================================================================
        //	RMD(Motion parameter configration address))に書込む値を作る
        //================================================================================================
        //
        public static int make_RMD_value(int PCL_TYPE, int set_type, bool dir)
        {
            // Builds the word by OR-ing a direction flag (set only when dir is false) with a
            // pattern chosen by set_type.
            int pcls_rmp_type = 0;
            if (PCL_TYPE == 0 || PCL_TYPE == 1)
            {	// PCLS-2320  , 20482002(0x13420492)  1ch,2ch or PCL-2310 , 20474011(0x134116DB)	1ch
                if (dir == false)
                {   // dir == 0、CW
                    pcls_rmp_type = 8;
                }
                // set_type values other than 1 and 2 add no pattern, so only the direction flag,
                // or 0, is returned.
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 8263;
                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 8257;
                }
            }
            else if (PCL_TYPE == 2)
            {   // PCL-2320PCI , 20482113(0x13420E01)
                if (dir == false)
                {   // dir == 0、CW
                    pcls_rmp_type = 8;
                }
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 8263;
                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 8257;
                }
            }
            else if (PCL_TYPE == 3)
            {   // PCLD-8115, driver type == 0001
                if (dir == false)
                {
                    pcls_rmp_type = 0x800;
                }
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 100664320;
                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 1024;
                }
            }
            else if (PCL_TYPE == 4)
            {   // PCL-6620
                if (dir == false)
                {
                    pcls_rmp_type = 16;
                }
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 134;

                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 133;
                }
            }
            else if (PCL_TYPE == 5)
            {   // PCL-7300A , 73001001(0x12C00211)
                if (dir == false)
                {   // dir == 0、CW
                    pcls_rmp_type = 8;
                }
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 4167;
                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 4161;
                }
            }
            else if (PCL_TYPE == 10)
            {   // PCLS-2320(DIFF)(1048576) , 20482002(0x13420492)  1ch
                if (dir == false)
                {   // dir == 0、CW
                    pcls_rmp_type = 8;
                }
                if (set_type == 1)
                {   // 'S'curcve
                    pcls_rmp_type |= 3;
                }
                else if (set_type == 2)
                {   // 'S'curve off
                    pcls_rmp_type |= 2;
                }
            }
            // Unlisted PCL_TYPE values return 0 whatever dir and set_type are.
            return (pcls_rmp_type);
        }

        public static int select_START_comm(int PCL_TYPE, int set_type)
        {
            // Maps set_type 0 to 3 onto one of three command code groups, depending on the card
            // type.
            int pcls_start_type = 0;
            // Type 3 uses the non-contiguous codes 0x10, 0x11, 0x14 and 0x15, while the other
            // groups run in steps of one.
            if (PCL_TYPE == 3)
            {	// PCLD-8115, driver type == 1
                if (set_type == 0)
                {
                    pcls_start_type = 0x10;
                }
                else if (set_type == 1)
                {
                    pcls_start_type = 0x11;
                }
                else if (set_type == 2)
                {
                    pcls_start_type = 0x14;
                }
                else if (set_type == 3)
                {
                    pcls_start_type = 0x15;
                }
            }
            else if (PCL_TYPE == 4)
            {	// PCL-6620
                if (set_type == 0)
                {
                    pcls_start_type = 0x40;
                }
                else if (set_type == 1)
                {
                    pcls_start_type = 0x41;
                }
                else if (set_type == 2)
                {
                    pcls_start_type = 0x42;
                }
                else if (set_type == 3)
                {
                    pcls_start_type = 0x43;
                }
            }
            else if (PCL_TYPE == 0 || PCL_TYPE == 1 || PCL_TYPE == 2 || PCL_TYPE == 5 || PCL_TYPE == 10)
            {	// PCLS-2320  , 20482002(0x13420492)  1ch,2ch & PCL-2310 , 20474011(0x134116DB)	1ch
                // PCL-2320PCI , 20482113(0x13420E01)	1ch,2ch
                // PCL-7300A , 73001001(0x12C00211)
                // PCLS-2320(DIFF) , 20482002(0x13420492)  1ch
                if (set_type == 0)
                {
                    pcls_start_type = 0x50;
                }
                else if (set_type == 1)
                {
                    pcls_start_type = 0x51;
                }
                else if (set_type == 2)
                {
                    pcls_start_type = 0x52;
                }
                else if (set_type == 3)
                {
                    pcls_start_type = 0x53;
                }
            }
            // Returns 0 when set_type is outside 0 to 3 or PCL_TYPE is not one of the listed
            // codes.
            return (pcls_start_type);
        }

    }
}
