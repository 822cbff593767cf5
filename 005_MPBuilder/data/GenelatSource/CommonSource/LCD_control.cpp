// Motion Pattern Builder sample: step display on the serial monitor in place of an LCD.
#include <Arduino.h>
#include "LCD_control.h"

void LCD_Init(void)
{
  Serial.begin(115200);
}

void LCD_Print(int value)
{
  Serial.print("Step ");
  Serial.println(value);
}
