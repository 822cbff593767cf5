namespace MP_Builder
{
    // Codes shared by the device classes (accessPulseGenelator and its subclasses).

    /// <summary>Tool kinds in Form1.ToolSel.</summary>
    public enum TOOLS { WAIT = 2, PATTERN = 3, OTHER = 4 }

    /// <summary>Flow-step kinds as the source generators read Form1.ToolSel.</summary>
    public enum ActionMode { Loop_st = 2, ExecFl = 3, PreReg = 4 }

    /// <summary>Flow-block commands of a step (Form1.COMMr word 0).</summary>
    public enum BlockCheck { NoOperation = 0, Loop_st = 0x200, Jump = 0x300 }

    /// <summary>Indexes into RegW / RegR of the registers the inching and counter code uses.</summary>
    public enum Reg_memory
    {
        _REG3_Inching = 1,
        _REG7_Start = 3,
        _REG6_Inching = 11,
        _REG13_Dec = 13,
        _REG14_Port = 14,
        _R_REG3_Counter = 16,
        _R_RPLS_REG = 20,
    }

    public enum PSPC_optCode { CMD_RESET_PORT = 0x10, CMD_WRITE_PORT = 0x18 }

    public enum PSPC4_I2C_optCode { CMD_DEC_STOP = 0x20, CMD_READ_REGISTER3 = 0x24, CMD_INC_P = 0x51 }

    /// <summary>Results of CulcRegs, shown by Form1.SetMessErr.</summary>
    public enum ERROR
    {
        NoError = 0,
        NotInput = 1,
        too_much = 2,
        HperL = 3,
        LittleSpeed = 4,
        too_much1 = 5,
        too_much2 = 6,
        LittlePulse = 7,
        InterpolationPMode = 8,
        LimitOverL = 9,
        LimitOverH = 10,
        LargePulse = 12,
        HW_ERROR = 1000,
    }

    /// <summary>InitPulseGenelator types and Form1.TimerFlag codes.</summary>
    public enum Init
    {
        HardSet = 0,
        StopControl = 30,
        Counter0 = 3000,
        Counter0s = 3010,
        InitialExe = 3010,
    }

    /// <summary>Results of the execution steps (Form1.TimerFlag).</summary>
    public enum Exe { OrgEnd = 10, Cancel = 12, Stop = 35 }

    /// <summary>Sub-items of the "other" tool.</summary>
    public enum SubItems { Sensor = 1, LogOut = 2, Clear = 3, OutputPort = 4 }

    public enum Comex { MultipleComSend = 1 }

    public enum ExcdwCommand { ExOnApparatus = 0, ExOnDriver = 1, ExOnEx = 2 }

    public enum SendExcitation { NotExe = 0, ReadSet = 1, NomalSet = 2, NomalSet_new = 3, ComSend = 4 }
}
