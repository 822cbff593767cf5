/*
 * Runs a USB session with a two-axis PCL6125 board on a timer, and handles the main form's editing
 * and menu events. Each timer1 tick acts on the request held in CommFlag: it writes a command,
 * register, output port or piled-up buffer for the axes chosen in JSel, or it reads status. It
 * then reads all registers back and refreshes the display forms. The key and text handlers turn
 * the user's entry into JSel, RCom and WriteDL, which a later tick uses. KeyDown and KeyPress talk
 * to each other through KeyCansel. The menu handlers keep one instance of each child form,
 * creating it when absent or disposed and otherwise activating it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//USBドライバFTDIクラス AddRef(FTD2XX_NET.DLL)必須
using FTD2XX_NET;

namespace PCL6125_EB
{
    public partial class formMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Polling handler. At most one request branch runs per tick, except that a flag-1 request
        /// for command 0x04 turns into flag 7 and is sent later in the same tick. Every branch
        /// clears CommFlag, so a request is sent once. After the branches, every tick that is not
        /// held by flag 5 reads the board back and refreshes the forms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Flag 5 returns before the read-back as well, so no USB traffic and no display
            // refresh happen while it is set.
            if (CommFlag == 5) return;
            //---INITIAL WRITE X----
            if (CommFlag == 6)
            {
                // Sends a buffer that was piled up elsewhere, with od1_index as its length
                // counter. 0xff sets all eight change bits for both axes, so every tracked
                // register is treated as changed.
                ftStatus = hAPCL.SendUsb(ref od1_index);
//--------------------------------------
                DataChangeX = 0xff;
                DataChangeY = 0xff;
//--------------------------------------
                CommFlag = 0;
                AllReadFlag = 1;
            }
//-----------------------------------
            if (CommFlag == 1)
            {
                // JSel bits 4-5 choose the operation: 00 writes a command or register, 01 reads
                // status into slot 0, 10 writes the output port, and 11 reads status into slot 1.
                // Bits 0-1 choose the axes: 3 means both, 2 means Y only, and any other value
                // means X.
                if ((JSel & 0x30) == 0x00)
                {
                    if ((JSel & 0x03) == 0x03)
                    {
                        // Codes from 0x80 upward carry data, and here WriteDx and WriteDy go out
                        // together in one two-axis register write.
                        if (RCom >= 0x80)
                        {
                            ftStatus = hAPCL.Write_twoREG((int)WriteDx, (int)WriteDy, JSel, RCom);
                            // For 0x80-0x87 and 0x90-0x97, the low three bits pick one change bit.
                            // For example, 0x85 or 0x95 gives 1<<5 = 0x20. The final else catches
                            // 0x87 and 0x97, giving 0x80. Other data codes, such as 0x88, leave
                            // DataChangeX and DataChangeY as they were.
                            if (((RCom >= 0x80) && (RCom < 0x88)) || ((RCom >= 0x90) && (RCom < 0x98)))
                            {
                                if ((RCom == 0x80) || (RCom == 0x90))
                                {
                                    DataChangeX = 0x01;
                                    DataChangeY = 0x01;
                                }
                                else if ((RCom == 0x81) || (RCom == 0x91))
                                {
                                    DataChangeX = 0x02;
                                    DataChangeY = 0x02;
                                }
                                else if ((RCom == 0x82) || (RCom == 0x92))
                                {
                                    DataChangeX = 0x04;
                                    DataChangeY = 0x04;
                                }
                                else if ((RCom == 0x83) || (RCom == 0x93))
                                {
                                    DataChangeX = 0x08;
                                    DataChangeY = 0x08;
                                }
                                else if ((RCom == 0x84) || (RCom == 0x94))
                                {
                                    DataChangeX = 0x10;
                                    DataChangeY = 0x10;
                                }
                                else if ((RCom == 0x85) || (RCom == 0x95))
                                {
                                    DataChangeX = 0x20;
                                    DataChangeY = 0x20;
                                }
                                else if ((RCom == 0x86) || (RCom == 0x96))
                                {
                                    DataChangeX = 0x40;
                                    DataChangeY = 0x40;
                                }
                                else
                                {
                                    DataChangeX = 0x80;
                                    DataChangeY = 0x80;
                                }
                            }
                            CommFlag = 0;
                            AllReadFlag = 1;
                        }
                        else if (RCom == 0x04)
                        {
                            // Command 0x04 is not sent here. Flag 7 is handled further down in
                            // this same tick, which sends it with the axis bits of JSel cleared.
                            CommFlag = 7;
                        }
                        else
                        {
                            // Codes below 0x80 other than 0x04 go out as plain commands. Codes
                            // 0x40-0x7F pass AllReadFlag = 0 to this tick's ReadAllData call, for
                            // example 0x50; lower codes pass 1.
                            ftStatus = hAPCL.Write_COM(JSel, RCom);
                            CommFlag = 0;
                            if (RCom >= 0x40)
                            {
                                AllReadFlag = 0;
                            }
                            else
                            {
                                AllReadFlag = 1;
                            }
                        }
                    }
                    else if ((JSel & 0x03) == 0x02)
                    {
                        // Same as the two-axis branch, but only WriteDy goes out and only
                        // DataChangeY is marked.
                        if (RCom >= 0x80)
                        {
                            ftStatus = hAPCL.Write_REG((int)WriteDy, JSel, RCom);
                            if (((RCom >= 0x80) && (RCom < 0x88)) || ((RCom >= 0x90) && (RCom < 0x98)))
                            {
                                if ((RCom == 0x80) || (RCom == 0x90))
                                {
                                    DataChangeY = 0x01;
                                }
                                else if ((RCom == 0x81) || (RCom == 0x91))
                                {
                                    DataChangeY = 0x02;
                                }
                                else if ((RCom == 0x82) || (RCom == 0x92))
                                {
                                    DataChangeY = 0x04;
                                }
                                else if ((RCom == 0x83) || (RCom == 0x93))
                                {
                                    DataChangeY = 0x08;
                                }
                                else if ((RCom == 0x84) || (RCom == 0x94))
                                {
                                    DataChangeY = 0x10;
                                }
                                else if ((RCom == 0x85) || (RCom == 0x95))
                                {
                                    DataChangeY = 0x20;
                                }
                                else if ((RCom == 0x86) || (RCom == 0x96))
                                {
                                    DataChangeY = 0x40;
                                }
                                else
                                {
                                    DataChangeY = 0x80;
                                }
                            }
                            CommFlag = 0;
                            AllReadFlag = 1;
                        }
                        else if (RCom == 0x04)
                        {
                            CommFlag = 7;
                        }
                        else
                        {
                            ftStatus = hAPCL.Write_COM(JSel, RCom);
                            CommFlag = 0;
                            if (RCom >= 0x40)
                            {
                                AllReadFlag = 0;
                            }
                            else
                            {
                                AllReadFlag = 1;
                            }
                        }
                    }
                    else
                    {
                        // Reached for axis bits 01 and also 00, so X is the default target. Only
                        // WriteDx goes out and only DataChangeX is marked.
                        if (RCom >= 0x80)
                        {
                            ftStatus = hAPCL.Write_REG((int)WriteDx, JSel, RCom);
                            if (((RCom >= 0x80) && (RCom < 0x88)) || ((RCom >= 0x90) && (RCom < 0x98)))
                            {
                                if ((RCom == 0x80) || (RCom == 0x90))
                                {
                                    DataChangeX = 0x01;
                                }
                                else if ((RCom == 0x81) || (RCom == 0x91))
                                {
                                    DataChangeX = 0x02;
                                }
                                else if ((RCom == 0x82) || (RCom == 0x92))
                                {
                                    DataChangeX = 0x04;
                                }
                                else if ((RCom == 0x83) || (RCom == 0x93))
                                {
                                    DataChangeX = 0x08;
                                }
                                else if ((RCom == 0x84) || (RCom == 0x94))
                                {
                                    DataChangeX = 0x10;
                                }
                                else if ((RCom == 0x85) || (RCom == 0x95))
                                {
                                    DataChangeX = 0x20;
                                }
                                else if ((RCom == 0x86) || (RCom == 0x96))
                                {
                                    DataChangeX = 0x40;
                                }
                                else
                                {
                                    DataChangeX = 0x80;
                                }
                            }
                            CommFlag = 0;
                            AllReadFlag = 1;
                        }
                        else if (RCom == 0x04)
                        {
                            CommFlag = 7;
                        }
                        else
                        {
                            ftStatus = hAPCL.Write_COM(JSel, RCom);
                            CommFlag = 0;
                            if (RCom >= 0x40)
                            {
                                AllReadFlag = 0;
                            }
                            else
                            {
                                AllReadFlag = 1;
                            }
                        }
                    }
                }
                else if ((JSel & 0x30) == 0x10)
                {
                    // Reads status with selector 0. Both output values are filled, but only the
                    // selected axes are stored, at index 0 of RegV_X and RegV_Y. The next
                    // ReadAllData call also receives these arrays.
                    UInt32 statusDatX = 0;
                    UInt32 statusDatY = 0;
                    ftStatus = hAPCL.Read_STATUS(ref statusDatX, ref statusDatY, 0, JSel);
                    if ((JSel & 0x03) == 0x03)
                    {
                        RegV_X[0x00] = statusDatX;
                        RegV_Y[0x00] = statusDatY;
                    }
                    else if ((JSel & 0x03) == 0x02)
                    {
                        RegV_Y[0x00] = statusDatY;
                    }
                    else
                    {
                        RegV_X[0x00] = statusDatX;
                    }
                    CommFlag = 0;
                    AllReadFlag = 1;
                }
                else if ((JSel & 0x30) == 0x20)
                {
                    if ((JSel & 0x03) == 0x03)
                    {
                        // Output-port write. Both axes take their own data in one call; a single
                        // axis sends only its own value.
                        ftStatus = hAPCL.Write_twoOUTPORT((int)WriteDx, (int)WriteDy, JSel);
                        CommFlag = 0;
                    }
                    else if ((JSel & 0x03) == 0x02)
                    {
                        ftStatus = hAPCL.Write_OUTPORT((int)WriteDy, JSel);
                        CommFlag = 0;
                    }
                    else
                    {
                        ftStatus = hAPCL.Write_OUTPORT((int)WriteDx, JSel);
                        CommFlag = 0;
                    }
                    // AllReadFlag = 1 gives the following read-back its default.
                    CommFlag = 0;
                    AllReadFlag = 1;
                }
                else
                {
                    // Same as the slot-0 status read, but with selector 1. The results land at
                    // index 1 of RegV_X and RegV_Y.
                    UInt32 statuSdatX = 0;
                    UInt32 statuSdatY = 0;
                    ftStatus = hAPCL.Read_STATUS(ref statuSdatX, ref statuSdatY, 1, JSel);
                    if ((JSel & 0x03) == 0x03)
                    {
                        RegV_X[0x01] = statuSdatX;
                        RegV_Y[0x01] = statuSdatY;
                    }
                    else if ((JSel & 0x03) == 0x02)
                    {
                        RegV_Y[0x01] = statuSdatY;
                    }
                    else
                    {
                        RegV_X[0x01] = statuSdatX;
                    }
                    CommFlag = 0;
                    AllReadFlag = 1;
                }
            }

            //--------------------------------------
            if (CommFlag == 2)
            {
                // Flag 2 starts the X axis with the command chosen on the hSpCntX form. All writes
                // are piled into one buffer and sent in one SendUsb call; od_index counts the
                // bytes and starts at 0.
                int od_index = 0;
                byte RAxis = 0;
                // Keeps JSel's top two bits, drops the operation and axis bits, and forces X. For
                // example, JSel 0x53 gives 0x41.
                RAxis = (byte)((JSel & 0xC0) | 0x01);
                    // MainStatusX is RegV_X[0] from the previous tick's read-back. Only when its
                    // bit 0 is clear are the eight speed and move registers sent before the
                    // command; otherwise only the command goes out.
                    if ((MainStatusX & 0x01) == 0x00)
                    {
                        // Each call pairs a data value with the register-write code stored at an
                        // odd index of RegW, from 0x03 up to 0x11. The command is appended after
                        // these writes.
                        hAPCL.Write_REG_PileUp(reg_prmv, (byte)RAxis, (byte)(RegW[0x03]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prfl, (byte)RAxis, (byte)(RegW[0x05]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prfh, (byte)RAxis, (byte)(RegW[0x07]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prur, (byte)RAxis, (byte)(RegW[0x09]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prdr, (byte)RAxis, (byte)(RegW[0x0b]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prmg, (byte)RAxis, (byte)(RegW[0x0d]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prdp, (byte)RAxis, (byte)(RegW[0x0f]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prmd, (byte)RAxis, (byte)(RegW[0x11]), ref od_index);
                        hAPCL.Write_COM_PileUp((byte)RAxis, hSpCntX.RComX, ref od_index);
                        ftStatus = hAPCL.SendUsb(ref od_index);
                    }
                    else
                    {
                        hAPCL.Write_COM_PileUp((byte)RAxis, hSpCntX.RComX, ref od_index);
                        ftStatus = hAPCL.SendUsb(ref od_index);
                    }
                CommFlag = 0;
                AllReadFlag = 1;

            }
            //--------------------------------------
            if (CommFlag == 3)
            {
                // Flag 3 mirrors flag 2 for the Y axis. It uses bit 1 as the axis bit, MainStatusY
                // as the check, and the command from hSpCntY.
                int od_index = 0;
                byte RAxis = 0;
                RAxis = (byte)((JSel & 0xC0) | 0x02);
                    if ((MainStatusY & 0x01) == 0x00)
                    {
                        hAPCL.Write_REG_PileUp(reg_prmv, (byte)RAxis, (byte)(RegW[0x03]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prfl, (byte)RAxis, (byte)(RegW[0x05]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prfh, (byte)RAxis, (byte)(RegW[0x07]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prur, (byte)RAxis, (byte)(RegW[0x09]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prdr, (byte)RAxis, (byte)(RegW[0x0b]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prmg, (byte)RAxis, (byte)(RegW[0x0d]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prdp, (byte)RAxis, (byte)(RegW[0x0f]), ref od_index);
                        hAPCL.Write_REG_PileUp(reg_prmd, (byte)RAxis, (byte)(RegW[0x11]), ref od_index);
                        hAPCL.Write_COM_PileUp((byte)RAxis, hSpCntY.RComY, ref od_index);
                        ftStatus = hAPCL.SendUsb(ref od_index);
                    }
                    else
                    {
                        hAPCL.Write_COM_PileUp((byte)RAxis, hSpCntY.RComY, ref od_index);
                        ftStatus = hAPCL.SendUsb(ref od_index);
                    }
                CommFlag = 0;
                AllReadFlag = 1;
            }
            //--------------------------------------
            if (CommFlag == 4)
            {
                    // Flag 4 is a two-axis run. X and Y get their own move value and mode, both
                    // get the same prip value, and then a single command goes to both axes
                    // together.
                    int od_index = 0;
                    byte RAxis_X = 0;
                    byte RAxis_Y = 0;
                    byte RAxis_XY = 0;
                    RAxis_X = (byte)((JSel & 0xC0) | 0x01);//x
                    RAxis_Y = (byte)((JSel & 0xC0) | 0x02);//y
                    // Same top-bit rule as flags 2 and 3. For example, JSel 0x53 gives 0x41 for X,
                    // 0x42 for Y and 0x43 for both.
                    RAxis_XY = (byte)((JSel & 0xC0) | 0x03);//xy

                    od_index = 0;
                    hAPCL.Write_REG_PileUp((int)prmv_X, (byte)RAxis_X, (byte)(RegW[0x03]), ref od_index);
                    hAPCL.Write_REG_PileUp((int)prmv_Y, (byte)RAxis_Y, (byte)(RegW[0x03]), ref od_index);
                    hAPCL.Write_REG_PileUp((int)prmd_X, (byte)RAxis_X, (byte)(RegW[0x11]), ref od_index);
                    hAPCL.Write_REG_PileUp((int)prmd_Y, (byte)RAxis_Y, (byte)(RegW[0x11]), ref od_index);
                    hAPCL.Write_REG_PileUp((int)prip, (byte)(RAxis_X), (byte)(RegW[0x13]), ref od_index);
                    hAPCL.Write_REG_PileUp((int)prip, (byte)(RAxis_Y), (byte)(RegW[0x13]), ref od_index);

                    // 0x53 is sent with both axis bits set, so the two axes take it in one write.
                    // The history text below labels it STAUD.
                    hAPCL.Write_COM_PileUp((byte)RAxis_XY, 0x53, ref od_index);
                    ftStatus = hAPCL.SendUsb(ref od_index);
                    CommFlag = 0;
                    AllReadFlag = 1;
//----LINER Command History------
                    hLinerI.tb_code.Text += "-- X-Axis ------" + "\r\n";
                    hLinerI.tb_code.Text += "PRMV = " + prmv_X.ToString("d") + "\r\n";
                    hLinerI.tb_code.Text += "       (" + prmv_X.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "PRIP = " + prip.ToString("d") + "\r\n";
                    hLinerI.tb_code.Text += "       (" + prip.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "PRMD = " + prmd_X.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "-- Y-Axis ------" + "\r\n";
                    hLinerI.tb_code.Text += "PRMV = " + prmv_Y.ToString("d") + "\r\n";
                    hLinerI.tb_code.Text += "       (" + prmv_Y.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "PRIP = " + prip.ToString("d") + "\r\n";
                    hLinerI.tb_code.Text += "       (" + prip.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "PRMD = " + prmd_Y.ToString("X8") + "h)" + "\r\n";
                    hLinerI.tb_code.Text += "-- Command -----" + "\r\n";
                    hLinerI.tb_code.Text += "STAUD (53h)" + "\r\n";
                    hLinerI.tb_code.Text += "\r\n";
                    // Moving the caret to the end and scrolling keeps the newest entry in view.
                    hLinerI.tb_code.SelectionStart = hLinerI.tb_code.Text.Length;
                    hLinerI.tb_code.ScrollToCaret();
//-----------------------------
            }
            if (CommFlag == 7)
            {
                // Carries out the deferred 0x04 command from flag 1, with JSel's low six bits
                // cleared.
                ftStatus = hAPCL.Write_COM((byte)(JSel & 0xc0), 0x04);
                CommFlag = 0;
                AllReadFlag = 1;
            }
            
            //CommFlag=0 all read..
                ftStatus = hAPCL.ReadAllData(ref RegR, ref ReadF, MaxReg,
                    AllReadFlag, ref RegV_X, ref RegV_Y, JSel);
                // The read just above runs on every unheld tick, with the flag left by the branch.
                // Register_datachange then works on the refreshed data. MainStatusX and
                // MainStatusY keep slot 0 for the flag-2 and flag-3 checks on the next tick.
                Register_datachange();
                MainStatusX = RegV_X[0];
                MainStatusY = RegV_Y[0];
//--initial defalt--
                AllReadFlag = 1;
//------------------
                Form2_LED_set();
                // The child-form refreshes run after the read, so they show this tick's values.
                Form3_LED_set();
                Form4_LED_set();
                Form5_LED_set();
//------Display LED-JOG-AUTO----------
                Form6_set();           
//------Display ALL data-----------
            AllDataDisp();
            // ftStatus holds the last value assigned, which is the one from ReadAllData in this
            // tick. The timer is stopped before the modal message box, so ticks cannot re-enter
            // while it is shown; the form then closes. The message text comes from the FormMenu
            // table at index SelL.
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                this.timer1.Stop();
                System.Windows.Forms.MessageBox.Show(FormMenu[SelL, 0x0d, 0x15], "Error");
                this.Close();
            }
        }
        /// <summary>
        /// Filters keys for the hex command box. Editing keys return with KeyCansel = 0. Any key
        /// that is not 0-9, numpad 0-9 or A-F sets KeyCansel, and com_t_KeyPress then swallows its
        /// character.
        /// </summary>
        private void com_t_KeyDown(object sender, KeyEventArgs e)
        {
            int stm;
            stm = (int)e.KeyCode;
            KeyCansel = 0;
//delButton filter
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete) ||
                (e.KeyCode == System.Windows.Forms.Keys.Left) ||
                (e.KeyCode == System.Windows.Forms.Keys.Right) ||
                (e.KeyCode == System.Windows.Forms.Keys.ShiftKey) ||
                (e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                return;
            }
            // Enter moves focus to the data box when it is enabled, otherwise to MM30_00. Enter
            // lies outside the allowed ranges, so KeyCansel is also set and its character is
            // swallowed.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (data_tx.Enabled == false)
                {
                    MM30_00.Focus();
                }
                else
                {
                    data_tx.Focus();
                }
            }
            if ((stm < (int)System.Windows.Forms.Keys.D0) ||
                (stm > (int)System.Windows.Forms.Keys.D9))
            {
                if ((stm < (int)System.Windows.Forms.Keys.NumPad0) ||
                    (stm > (int)System.Windows.Forms.Keys.NumPad9))
                {
                    if ((stm < (int)System.Windows.Forms.Keys.A) ||
                        (stm > (int)System.Windows.Forms.Keys.F))
                    {
                        KeyCansel = 1;
                    }
                }
            }
        }
        /// <summary>
        /// KeyPress runs after KeyDown for the same key. Resetting the flag here keeps a cancel to
        /// one character.
        /// </summary>
        private void com_t_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyCansel == 1)
            {
                KeyCansel = 0;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Parses the box as hex into JSel; the byte cast keeps the low eight bits. The X and Y
        /// checkboxes are changed only when they differ from bits 0 and 1, which avoids needless
        /// CheckedChanged events.
        /// </summary>
        private void sel_t_TextChanged(object sender, EventArgs e)
        {
            if (sel_t.Text == "") return;
            JSel = (byte)Convert.ToInt32(sel_t.Text, 16);
            if ((JSel & 0x01) == 0x01)
            {
                if (cb_X.Checked == false)
                {
                    cb_X.Checked = true;
                }
            }
            else
            {             
                if (cb_X.Checked == true)
                {
                    cb_X.Checked = false;
                }
            }

            if ((JSel & 0x02) == 0x02)
            {
                if (cb_Y.Checked == false)
                {
                    cb_Y.Checked = true;
                }
            }
            else
            {
                if (cb_Y.Checked == true)
                {
                    cb_Y.Checked = false;
                }
            }
        }
        /// <summary>
        /// Parses the command code as hex. Codes below 0x80 take no data, so the X and Y data boxes
        /// are disabled for them.
        /// </summary>
        private void com_t_TextChanged(object sender, EventArgs e)
        {
            if (com_t.Text == "") return;
            RCom = (byte)Convert.ToInt32(com_t.Text, 16);
            if (RCom < 128)
            {
                data_tx.Enabled = false;
                data_ty.Enabled = false;
                MM30_01.Visible = false;
            }
            else
            {
                data_tx.Enabled = true;
                data_ty.Enabled = true;
                MM30_01.Visible = true;
            }
            // Maps certain data codes to a RegW/DefF index. For example, 0x9d gives 26; unlisted
            // codes give 0. MM30_01's visibility is then decided by DefF at that index, which
            // overrides the choice made just above.
            int oyaIndex;
            switch (RCom)
            {
                case 0x95: oyaIndex = 12; break;      // RMG
                case 0x85: oyaIndex = 13; break;      // RMG
                case 0x97: oyaIndex = 16; break;      // RMD
                case 0x87: oyaIndex = 17; break;      // RMD
                case 0x9c: oyaIndex = 24; break;      // RENV1 
                case 0x9d: oyaIndex = 26; break;      // RENV2
                case 0x9e: oyaIndex = 28; break;      // RENV3
                case 0x9f: oyaIndex = 30; break;      // RENV4
                case 0xac: oyaIndex = 25; break;      // RIRQ
                default: oyaIndex = 0; break;   //その他は0
            }
            // gidx is what MM30_01_Click switches on to open the matching dialog.
            gidx = oyaIndex;
            DefNum = DefF[oyaIndex];
            if (DefNum == 0)
            {
                MM30_01.Visible = false;
            }
            else
            {
                MM30_01.Visible = true;
            }
        }
        /// <summary>
        /// Filters keys for the X data box; base_lx shows "h" for hex or "d" for decimal. In
        /// decimal mode a non-digit is allowed only as a leading minus. For a digit, the text that
        /// would result is parsed into WriteDL and checked against the range for RCom.
        /// </summary>
        private void com_tx_KeyDown(object sender, KeyEventArgs e)
        {
            int stm;
            int rom = 0;
            stm = (int)e.KeyCode;
            KeyCansel = 0;
//delButton filter
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete) ||
                (e.KeyCode == System.Windows.Forms.Keys.Left) ||
                (e.KeyCode == System.Windows.Forms.Keys.Right) ||
                (e.KeyCode == System.Windows.Forms.Keys.ShiftKey) ||
                (e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                MM30_00.Focus();
            }
            string tmp = data_tx.Text;
            string tmp2;
            int len = tmp.Length;
            // rom marks text that already starts with a minus sign.
            if ((len > 0) && (tmp[0] == '-'))
            {
                rom = 1;
            }
            if ((stm < (int)System.Windows.Forms.Keys.D0) ||
                (stm > (int)System.Windows.Forms.Keys.D9))
            {
                if ((stm < (int)System.Windows.Forms.Keys.NumPad0) ||
                    (stm > (int)System.Windows.Forms.Keys.NumPad9))
                {
                    if (base_lx.Text == "h")
                    {
                        if ((stm < (int)System.Windows.Forms.Keys.A) ||
                            (stm > (int)System.Windows.Forms.Keys.F))
                        {
                            KeyCansel = 1;
                        }
                    }
                    else
                    {
                        //h:hex d:dec
                        if (data_tx.SelectionStart == 0)
                        {
                            // In decimal mode, a non-digit is accepted only when the caret is at
                            // position 0 and the key is a minus key. Anything else cancels and
                            // jumps to the shared checks.
                            if (((stm == (int)System.Windows.Forms.Keys.OemMinus)) ||
                               ((stm == (int)System.Windows.Forms.Keys.Subtract)))
                            {
                                { }//- or  for minus setting
                            }
                            else
                            {
                                KeyCansel = 1;
                                goto ExitData_tx;
                            }
                        }
                        else
                        {
                            KeyCansel = 1;
                            goto ExitData_tx;
                        }
                        // When the text already starts with '-', a second minus is allowed only if
                        // a selection starts at 0, so that it replaces the existing sign.
                        if (rom == 1)
                        {
                            if ((data_tx.SelectionStart > 0) ||
                                (data_tx.SelectionLength == 0))
                            {
                                KeyCansel = 1;
                                goto ExitData_tx;
                            }
                        }
                        // These codes always accept a sign. 0x96 and 0x86 accept one only when bit
                        // 0x2000 of RegV_X at index 0x10 or 0x11 is clear. stm = 45 marks the key
                        // as a minus so that the range check below skips it.
                        if ((RCom == 0x90) || (RCom == 0x80) ||
                            (RCom == 0xa3) || (RCom == 0xa4) ||
                            (RCom == 0xa7) || (RCom == 0xa8) ||
                            (RCom == 0xa9) || (RCom == 0xaa)) 
                        {
                            stm = 45;
                        }
                        else if (RCom == 0x96)
                        {
                            if ((RegV_X[0x10] & 0x2000) != 0)
                            {
                                KeyCansel = 1;
                            }
                            else
                            {
                                stm = 45;
                            }
                        }
                        else if (RCom == 0x86)
                        {
                            if ((RegV_X[0x11] & 0x2000) != 0)
                            {
                                KeyCansel = 1;
                            }
                            else
                            {
                                stm = 45;
                            }
                        }
                        else
                        {
                            KeyCansel = 1;
                        }
                    }
                }
                else
                {//Code->Num
                    // Numpad key codes 96-105 minus 48 give 48-57, the same as the top-row digit
                    // codes and the character codes '0'-'9'. So stm can later be used as a
                    // character.
                    stm = stm - 48;
                }
            }
// Blocks typing before an existing minus. For example, with "-12", the caret at 0 and no
// selection, a '5' is cancelled.
ExitData_tx:
            if ((data_tx.SelectionStart == 0) &&
                (rom == 1)&&(data_tx.SelectionLength==0))
            {
                 KeyCansel = 1;
            }
            // Builds the text as it would look after the key replaces the selection. For example,
            // "12" with the caret at 1 and a '7' typed gives "172".
            if ((base_lx.Text == "d") &&
                (KeyCansel == 0) &&
                (stm != 45))
            {
                if (len == 0)
                {
                    tmp2 = System.Convert.ToChar(stm).ToString();
                }
                else
                {
                    int spSt = data_tx.SelectionStart;
                    int spLn = data_tx.SelectionLength;
                    tmp2 = tmp.Substring(0, spSt);
                    tmp2 = tmp2 + System.Convert.ToChar(stm);
                    tmp2 = tmp2 + tmp.Substring(spSt + spLn, (len - spSt - spLn));
                }
                // WriteDL takes the prospective value even when the check below then cancels the
                // key.
                WriteDL = Convert.ToInt64(tmp2);
                if ((RCom == 0x88) || (RCom == 0x98))
                {
                    // For 0x88 and 0x98 the value is taken as unsigned 32-bit and may go up to
                    // 0x80000000. For example, 2147483648 passes and 2147483649 cancels. Other
                    // codes must fit a signed 32-bit value.
                    if ((UInt32)WriteDL > 0x80000000)
                    {
                        KeyCansel = 1;
                        return;
                    }
                }
                else
                {
                    if ((WriteDL > 0x7fffffff) || (WriteDL < -2147483648))
                    {
                        KeyCansel = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Same filter as com_tx_KeyDown, but for the Y data box. It uses base_ly, and RegV_Y for
        /// the sign checks on 0x96 and 0x86.
        /// </summary>
        private void com_ty_KeyDown(object sender, KeyEventArgs e)
        {
            int stm;
            int rom = 0;
            stm = (int)e.KeyCode;
            KeyCansel = 0;
//delButton filter
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete) ||
                (e.KeyCode == System.Windows.Forms.Keys.Left) ||
                (e.KeyCode == System.Windows.Forms.Keys.Right) ||
                (e.KeyCode == System.Windows.Forms.Keys.ShiftKey) ||
                (e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                MM30_00.Focus();
            }
            string tmp = data_ty.Text;
            string tmp2;
            int len = tmp.Length;
            if ((len > 0) && (tmp[0] == '-'))
            {
                rom = 1;
            }
            if ((stm < (int)System.Windows.Forms.Keys.D0) ||
                (stm > (int)System.Windows.Forms.Keys.D9))
            {
                if ((stm < (int)System.Windows.Forms.Keys.NumPad0) ||
                    (stm > (int)System.Windows.Forms.Keys.NumPad9))
                {
                    if (base_ly.Text == "h")
                    {
                        if ((stm < (int)System.Windows.Forms.Keys.A) ||
                            (stm > (int)System.Windows.Forms.Keys.F))
                        {
                            KeyCansel = 1;
                        }
                    }
                    else
                    {
                        if (data_ty.SelectionStart == 0)
                        {
                            if (((stm == (int)System.Windows.Forms.Keys.OemMinus)) ||
                               ((stm == (int)System.Windows.Forms.Keys.Subtract)))
                            {
                                { }//- or  for minus setting
                            }
                            else
                            {
                                KeyCansel = 1;
                                goto ExitData_tx;
                            }
                        }
                        else
                        {
                            KeyCansel = 1;
                            goto ExitData_tx;
                        }
                        if (rom == 1)
                        {
                            if ((data_ty.SelectionStart > 0) ||
                                (data_ty.SelectionLength == 0))
                            {
                                KeyCansel = 1;
                                goto ExitData_tx;
                            }
                        }
                        // Same sign rule as the X box, with bit 0x2000 read from RegV_Y at index
                        // 0x10 or 0x11.
                        if ((RCom == 0x90) || (RCom == 0x80) ||
                            (RCom == 0xa3) || (RCom == 0xa4) ||
                            (RCom == 0xa7) || (RCom == 0xa8) ||
                            (RCom == 0xa9) || (RCom == 0xaa))
                        {
                            stm = 45;
                        }
                        else if (RCom == 0x96)
                        {
                            if ((RegV_Y[0x10] & 0x2000) != 0)
                            {
                                KeyCansel = 1;
                            }
                            else
                            {
                                stm = 45;
                            }
                        }
                        else if (RCom == 0x86)
                        {
                            if ((RegV_Y[0x11] & 0x2000) != 0)
                            {
                                KeyCansel = 1;
                            }
                            else
                            {
                                stm = 45;
                            }
                        }
                        else
                        {
                            KeyCansel = 1;
                        }
                    }
                }
                else
                {//Code->Num
                    stm = stm - 48;
                }
            }
ExitData_tx:
            if ((data_ty.SelectionStart == 0) &&
                (rom == 1) && (data_ty.SelectionLength == 0))
            {
                KeyCansel = 1;
            }
            if ((base_ly.Text == "d") &&
                (KeyCansel == 0) &&
                (stm != 45))
            {
                if (len == 0)
                {
                    tmp2 = System.Convert.ToChar(stm).ToString();
                }
                else
                {
                    int spSt = data_ty.SelectionStart;
                    int spLn = data_ty.SelectionLength;
                    tmp2 = tmp.Substring(0, spSt);
                    tmp2 = tmp2 + System.Convert.ToChar(stm);
                    tmp2 = tmp2 + tmp.Substring(spSt + spLn, (len - spSt - spLn));
                }
                WriteDL = Convert.ToInt64(tmp2);
                // Same range rule as the X box: 0x88 and 0x98 allow up to 0x80000000 unsigned, and
                // other codes must fit a signed 32-bit value.
                if ((RCom == 0x88) || (RCom == 0x98))
                {
                    if ((UInt32)WriteDL > 0x80000000)
                    {
                        KeyCansel = 1;
                        return;
                    }
                }
                else
                {
                    if ((WriteDL > 0x7fffffff) || (WriteDL < -2147483648))
                    {
                        KeyCansel = 1;
                    }
                }
            }
        }
        private void com_t_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Opens the dialog for the index set by com_t_TextChanged. The cases match that mapping:
        /// 12 and 13, 16 and 17, then 24, 25, 26, 28 and 30. Index 0 opens nothing. CheckAxis runs
        /// after the launch, so the form's radio buttons exist.
        /// </summary>
        private void MM30_01_Click(object sender, EventArgs e)
        {
            switch (gidx)
            {
                case 0x0c:
                case 0x0d: Launch_RMG(); CheckAxis(hRmg.rb_x, hRmg.rb_y); break;
                case 0x10:
                case 0x11: Launch_RMD(); CheckAxis(hRmd.rb_x, hRmd.rb_y); break;
                case 0x18: Launch_RENV1(); CheckAxis(hRenv1.rb_x, hRenv1.rb_y); break;
                case 0x19: Launch_RIRQ(); CheckAxis(hRirq.rb_x, hRirq.rb_y); break;
                case 0x1a: Launch_RENV2(); CheckAxis(hRenv2.rb_x, hRenv2.rb_y); break;
                case 0x1c: Launch_RENV3(); CheckAxis(hRenv3.rb_x, hRenv3.rb_y); break;
                case 0x1e: Launch_RENV4(); CheckAxis(hRenv4.rb_x, hRenv4.rb_y); break;
            }

        }
        /// <summary>
        /// Single-instance pattern: a form that is null or disposed is rebuilt, and one that is
        /// still open is only activated. SetMenu_Form2 runs on both paths. The LED setup runs only
        /// after a fresh Show.
        /// </summary>
        private void MM01_01_Click(object sender, EventArgs e)
        {
            if ((hStatus == null) || (hStatus.IsDisposed))
            {
                hStatus = new Form2(this);//----引数あり-----
                SetMenu_Form2();
                hStatus.Show();
//-----Register LED-SET-------
                Form2_X_LED();
                Form2_Y_LED();
            }
            else
            {
                SetMenu_Form2();
                hStatus.Activate();
            }
        }
        /// <summary>
        /// Same single-instance pattern as MM01_01_Click, for Form3 and its LED setup.
        /// </summary>
        private void MM01_03_Click(object sender, EventArgs e)
        {
            if ((hRsts == null) || (hRsts.IsDisposed))
            {
                hRsts = new Form3(this);//----引数あり-----
                SetMenu_Form3();
                hRsts.Show();
//-------Register LED-SET---
                Form3_X_LED();
                Form3_Y_LED();
            }
            else
            {
                SetMenu_Form3();
                hRsts.Activate();
            }
        }
        /// <summary>
        /// Same single-instance pattern, for Form4.
        /// </summary>
        private void MM01_04_Click(object sender, EventArgs e)
        {
            if ((hRest == null) || (hRest.IsDisposed))
            {
                hRest = new Form4(this);//----引数あり-----
                SetMenu_Form4();
                hRest.Show();
                Form4_X_LED();
                Form4_Y_LED();
            }
            else
            {
                SetMenu_Form4();
                hRest.Activate();
            }
        }
        /// <summary>
        /// Same single-instance pattern, for Form5.
        /// </summary>
        private void MM01_05_Click(object sender, EventArgs e)
        {
            if ((hRist == null) || (hRist.IsDisposed))
            {
                hRist = new Form5(this);//----引数あり-----
                SetMenu_Form5();
                hRist.Show();
                Form5_X_LED();
                Form5_Y_LED();
            }
            else
            {
                SetMenu_Form5();
                hRist.Activate();
            }
        }
        /// <summary>
        /// Same pattern, for Form6; Form6_X_set and Form6_Y_set fill it after Show.
        /// </summary>
        private void MM01_06_Click(object sender, EventArgs e)
        {
            if ((hRspd == null) || (hRspd.IsDisposed))
            {
                hRspd = new Form6(this);//----引数あり-----
                SetMenu_Form6();
                hRspd.Show();
                Form6_X_set();
                Form6_Y_set();
            }
            else
            {
                SetMenu_Form6();
                hRspd.Activate();
            }
        }
        /// <summary>
        /// gidx is passed to SetMenu_Form7, so one form serves both indexes that map to it (16 and
        /// 17).
        /// </summary>
        private void Launch_RMD()
        {
            if ((hRmd == null) || (hRmd.IsDisposed))
            {
                hRmd = new Form7(this);// ----引数あり-----
                SetMenu_Form7(gidx, 0, 0);
                hRmd.Show();
            }
            else
            {
                SetMenu_Form7(gidx, 0, 0);
                hRmd.Activate();
            }
        }
        /// <summary>
        /// The RENV1, RENV2, RENV3, RENV4 and RIRQ launchers below share this pattern and pass (0,
        /// 0) to their SetMenu call.
        /// </summary>
        private void Launch_RENV1()
        {
            if ((hRenv1 == null) || (hRenv1.IsDisposed))
            {
                hRenv1 = new Form8(this);//----引数あり
                SetMenu_Form8(0, 0);
                hRenv1.Show();
            }
            else
            {
                SetMenu_Form8(0, 0);
                hRenv1.Activate();
            }
        }
        private void Launch_RENV2()
        {
            if ((hRenv2 == null) || (hRenv2.IsDisposed))
            {
                hRenv2 = new Form9(this);//----引数あり
                SetMenu_Form9(0, 0);
                hRenv2.Show();
            }
            else
            {
                SetMenu_Form9(0, 0);
                hRenv2.Activate();
            }
        }
        private void Launch_RENV3()
        {
            if ((hRenv3 == null) || (hRenv3.IsDisposed))
            {
                hRenv3 = new Form10(this);//----引数あり
                SetMenu_Form10(0, 0);
                hRenv3.Show();
            }
            else
            {
                SetMenu_Form10(0, 0);
                hRenv3.Activate();
            }
        }
        private void Launch_RENV4()
        {
            if ((hRenv4 == null) || (hRenv4.IsDisposed))
            {
                hRenv4 = new Form11(this);//----引数あり
                SetMenu_Form11(0, 0);
                hRenv4.Show();
            }
            else
            {
                SetMenu_Form11(0, 0);
                hRenv4.Activate();
            }
        }
        private void Launch_RIRQ()
        {
            if ((hRirq == null) || (hRirq.IsDisposed))
            {
                hRirq = new Form12(this);//----引数あり
                SetMenu_Form12(0, 0);
                hRirq.Show();
            }
            else
            {
                SetMenu_Form12(0, 0);
                hRirq.Activate();
            }
        }
        /// <summary>
        /// Like Launch_RMD, this passes gidx, so one form serves indexes 12 and 13.
        /// </summary>
        private void Launch_RMG()
        {
            if ((hRmg == null) || (hRmg.IsDisposed))
            {
                hRmg = new Form13(this);// ----引数あり-----
                SetMenu_Form13(gidx, 0, 0);
                hRmg.Show();
            }
            else
            {
                SetMenu_Form13(gidx, 0, 0);
                hRmg.Activate();
            }
        }
        /// <summary>
        /// &amp; binds tighter than |, so this keeps JSel bits 2-7 and selects X only. For example,
        /// 0x13 becomes 0x11. RCom is taken from the low byte of RegW at the chosen index before
        /// the dialog opens.
        /// </summary>
        private void MM01_07_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 17;
            RCom = (byte)RegW[gidx];
            Launch_RMD();
        }
        /// <summary>
        /// The following menu handlers repeat this setup with their own RegW index: 24, 26, 28, 30,
        /// 25 and 13.
        /// </summary>
        private void MM01_08_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 24;
            RCom = (byte)RegW[gidx];
            Launch_RENV1();

        }
        private void MM01_09_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 26;
            RCom = (byte)RegW[gidx];
            Launch_RENV2();
        }
        private void MM01_10_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 28;
            RCom = (byte)RegW[gidx];
            Launch_RENV3();
        }
        private void MM01_11_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 30;
            RCom = (byte)RegW[gidx];
            Launch_RENV4();
        }
        private void MM01_12_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 25;
            RCom = (byte)RegW[gidx];
            Launch_RIRQ();
        }
        private void MM01_13_Click(object sender, EventArgs e)
        {
            AxisSel = 0;
            JSel = (byte)(JSel & 0xfc | 0x01);
            gidx = 13;
            RCom = (byte)RegW[gidx];
            Launch_RMG();
        }

        /// <summary>
        /// Opens or activates the speed-control forms for both axes.
        /// </summary>
        private void MM01_14_Click(object sender, EventArgs e)
        {
//----cntrol both axis---------
            Form14_set();
            Form17_set();
       }
        private void MM01_14X_Click(object sender, EventArgs e)
        {
            Form14_set();
        }
        private void MM01_14Y_Click(object sender, EventArgs e)
        {
            Form17_set();
        }
        /// <summary>
        /// Builds the X speed-control form once and initialises its controls from stored state; an
        /// open form is only activated, without reloading its fields. SelConstX = 0 sets the curve
        /// box from bit 0x0400 of RegV_X[0x10] and the start choice to index 1. Otherwise the
        /// constant box is checked, the curve is cleared and both choices go to 0.
        /// </summary>
        private void Form14_set()
        {
            if ((hSpCntX == null) || (hSpCntX.IsDisposed))
            {
                hSpCntX = new Form14(this);//----引数あり
                SetMenu_Form14();
                if (SelConstX == 0)
                {
                    hSpCntX.ck_const.Checked = false;
                    if ((RegV_X[0x10] & 0x0400) == 0x00)
                    {
                        SelCurvX = 0;
                        hSpCntX.p_move.Image = p_l.Image;
                        hSpCntX.ck_curve.Checked = false;
                    }
                    else
                    {
                        SelCurvX = 1;
                        hSpCntX.p_move.Image = p_s.Image;
                        hSpCntX.ck_curve.Checked = true;
                    }
                    hSpCntX.cb_selstart.SelectedIndex = 1;
                    hSpCntX.cb_selstop.SelectedIndex = 0;
                }
                else
                {
                    hSpCntX.ck_const.Checked = true;
                    SelCurvX = 0;
                    hSpCntX.ck_curve.Checked = false;
                    hSpCntX.p_move.Image = p_c.Image;
                    hSpCntX.cb_selstart.SelectedIndex = 0;
                    hSpCntX.cb_selstop.SelectedIndex = 0;
                }
                // Runs after the checkboxes and choices are set, so it sees the final values. The
                // text fields then show the stored X values in decimal before the form is shown.
                Form14_MoveMode();

                hSpCntX.t_TopSpeed.Text = TopSpeedX.ToString("d");
                hSpCntX.t_StartSpeed.Text = StartSpeedX.ToString("d");
                hSpCntX.t_rmv.Text = MoveDataX.ToString("d");
                hSpCntX.t_UpTime.Text = UpTimeX.ToString("d");
                hSpCntX.t_DownTime.Text = DownTimeX.ToString("d");
                hSpCntX.Show();
            }
            else
            {
                SetMenu_Form14();
                hSpCntX.Activate();
            }
        }
    }
}
