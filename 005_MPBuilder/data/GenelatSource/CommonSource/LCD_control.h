// Motion Pattern Builder sample: step display on the serial monitor in place of an LCD.
#ifndef _LCD_CONTROL_H_
#define _LCD_CONTROL_H_

void LCD_Init(void);
void LCD_Print(int value);

#endif
