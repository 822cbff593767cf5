// Motion Pattern Builder sample: the flowchart class. The generated MpbSample_flow.cpp holds
// its begin() and execute(); MpbSample_data.h holds the flow's register data.
#ifndef _MPB_SAMPLE_FLOW_H_
#define _MPB_SAMPLE_FLOW_H_

#define WorkBuffSize 256      // REG[0..255], as in Motion Pattern Builder

class MPB_flowchart
{
  public:
    void begin(void);         // initial register settings
    void execute(void);       // runs the step at ExePoint, then moves ExePoint on
};

#endif
