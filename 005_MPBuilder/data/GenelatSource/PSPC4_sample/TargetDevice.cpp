// Motion Pattern Builder sample: PSPC4 access over SPI for the generated flow. A register write
// is [axis bits | Ds << 6][register][low][high], a command [axis bits | Ds << 6][command] and the
// status read [0x1F | Ds << 6] followed by two bytes an axis.
#include <Arduino.h>
#include <SPI.h>
#include "MpbSample_data.h"
#include "TargetDevice.h"

extern Mpb_Samples sample;
extern bool ZeroFlag;
extern bool OverFlag;

static void Send(unsigned char axis, unsigned char code, unsigned short dat, bool withData)
{
  digitalWrite(SS, LOW);
  SPI.transfer((1 << axis) | (sample.Ds << 6));
  SPI.transfer(code);
  if (withData)
  {
    SPI.transfer(dat & 0xFF);
    SPI.transfer(dat >> 8);
  }
  digitalWrite(SS, HIGH);
}

void Target_Device::WriteReg_hw_ini(int reg, short *dat)
{
  SPI.begin();
  pinMode(SS, OUTPUT);
  for (int ax = 0; ax < AxisCnt; ax++)
  {
    Send(ax, sample.RegWt[reg], dat[ax], true);
  }
}

int Target_Device::MotioneProcess(int num)
{
  for (int ax = 0; ax < AxisCnt; ax++)
  {
    if (sample.RegDat[num][ax][RegCnt] == 0) continue;     // axis not used in this step
    for (int k = 0; k < RegCnt; k++)
    {
      Send(ax, sample.RegWt[k], sample.RegDat[num][ax][k], true);
    }
    Send(ax, sample.RegDat[num][ax][RegCnt], 0, false);
  }
  return 1;
}

int Target_Device::CheckMotionStatus(void)
{
  int busy = 0;
  digitalWrite(SS, LOW);
  SPI.transfer(0x1F | (sample.Ds << 6));
  for (int ax = 0; ax < AxisCnt; ax++)
  {
    busy |= SPI.transfer(0) & 0x03;
    SPI.transfer(0);
  }
  digitalWrite(SS, HIGH);
  return busy ? 0 : 1;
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
