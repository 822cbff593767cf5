// Motion Pattern Builder sample: PSPC4 access for the generated flow (MpbSample_flow.cpp).
#ifndef _TARGET_DEVICE_H_
#define _TARGET_DEVICE_H_

class Target_Device
{
  public:
    void WriteReg_hw_ini(int reg, short *dat);      // reg: WRMG, WRENV1 ...; one value an axis
    int MotioneProcess(int num);                    // writes step num of RegDat and starts it
    int WaitExe(unsigned long ms);                  // 0 while waiting, 1 when the time is up
    int CheckMotionStatus(void);                    // 0 while an axis moves, 1 when all stopped
    unsigned short REG_Addition(unsigned short a, unsigned short b);
    unsigned short REG_Subtraction(unsigned short a, unsigned short b);

  private:
    unsigned long waitStart = 0;
};

#endif
