// Motion Pattern Builder sample: PCD2112 access over SPI for the generated flow. A register write
// is [0x02 | Ds << 4][register][data, high byte first], a read [0x03 | Ds << 4][register]; the
// start command goes to RCOM (0x25) and RSTS (0x26) bits 24-27 are set while the axis moves.
#include <Arduino.h>
#include <SPI.h>
#include "MpbSample_data.h"
#include "TargetDevice.h"

extern Mpb_Samples sample;
extern bool ZeroFlag;
extern bool OverFlag;

// Width of each register of RegWt: RMV, RFL, RFH1, RUR, RDR, RDP, RMD, RMG, RENV1, RENV2
static const int RegLen[10] = { 4, 2, 2, 2, 2, 3, 2, 2, 4, 4 };

static void WriteReg(unsigned char reg, unsigned long dat, int len)
{
  digitalWrite(SS, LOW);
  SPI.transfer(0x02 | (sample.Ds << 4));
  SPI.transfer(reg);
  for (int i = len - 1; i >= 0; i--)
  {
    SPI.transfer((dat >> (8 * i)) & 0xFF);
  }
  digitalWrite(SS, HIGH);
}

void Target_Device::WriteReg_hw_ini(int reg, short *dat)
{
  SPI.begin();
  pinMode(SS, OUTPUT);
  WriteReg(sample.RegWt[reg], (unsigned short)dat[0], RegLen[reg]);
}

int Target_Device::MotioneProcess(int num)
{
  for (int k = 0; k < RegCnt; k++)
  {
    WriteReg(sample.RegWt[k], (unsigned short)sample.RegDat[num][0][k], RegLen[k]);
  }
  WriteReg(0x25, sample.RegDat[num][0][RegCnt], 1);
  return 1;
}

int Target_Device::CheckMotionStatus(void)
{
  unsigned long sts = 0;
  digitalWrite(SS, LOW);
  SPI.transfer(0x03 | (sample.Ds << 4));
  SPI.transfer(0x26);
  for (int i = 0; i < 4; i++)
  {
    sts = (sts << 8) | SPI.transfer(0);
  }
  digitalWrite(SS, HIGH);
  return (sts & 0x0F000000) ? 0 : 1;
}

int Target_Device::WaitExe(unsigned long ms)
{
  if (waitStart == 0)
  {
    waitStart = millis() | 1;
  }
  if (millis() - waitStart < ms)
  {
    return 0;
  }
  waitStart = 0;
  return 1;
}

// ZeroFlag and OverFlag follow the result, as in Motion Pattern Builder.
unsigned short Target_Device::REG_Addition(unsigned short a, unsigned short b)
{
  unsigned long r = (unsigned long)a + b;
  OverFlag = r > 0xFFFF;
  ZeroFlag = (r & 0xFFFF) == 0;
  return (unsigned short)r;
}

unsigned short Target_Device::REG_Subtraction(unsigned short a, unsigned short b)
{
  OverFlag = a < b;
  ZeroFlag = a == b;
  return (unsigned short)(a - b);
}
