// Motion Pattern Builder sample sketch: runs the generated flowchart once the start switch is
// pressed and shows the step number on the LCD.
#include "MpbSample_data.h"
#include "MpbSample_flow.h"
#include "LCD_control.h"
#include "SW_control.h"

Mpb_Samples sample;
MPB_flowchart flowchart;
int ExePoint = 0;                     // number of the step to run
unsigned short REG[WorkBuffSize];
bool ZeroFlag = false;
bool OverFlag = false;

void DebugTxt(int wr1)
{
  LCD_Print(wr1);
}

void setup()
{
  LCD_Init();
  SW_Init();
  flowchart.begin();
  while (!SW_Start()) {}
}

void loop()
{
  if (ExePoint <= sample.TortalPoints)
  {
    DebugTxt(ExePoint);
    flowchart.execute();
  }
}
