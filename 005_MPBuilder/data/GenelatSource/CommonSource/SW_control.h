// Motion Pattern Builder sample: the start switch.
#ifndef _SW_CONTROL_H_
#define _SW_CONTROL_H_

#define SW_START_PIN 2        // switch to GND, internal pull-up

void SW_Init(void);
bool SW_Start(void);          // true while the switch is pressed

#endif
