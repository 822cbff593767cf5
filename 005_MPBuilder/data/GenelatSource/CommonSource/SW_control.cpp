// Motion Pattern Builder sample: the start switch.
#include <Arduino.h>
#include "SW_control.h"

void SW_Init(void)
{
  pinMode(SW_START_PIN, INPUT_PULLUP);
}

bool SW_Start(void)
{
  return digitalRead(SW_START_PIN) == LOW;
}
