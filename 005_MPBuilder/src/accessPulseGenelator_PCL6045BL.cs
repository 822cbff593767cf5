namespace MP_Builder
{
    /// <summary>
    /// PCL6045BL boards (the "_PPC" hardware entries). The chip has the register set of the
    /// PCL61x5 family that the base class drives, and the 18 setting registers that the setup
    /// program OBROVIK_PCL6045BL edits (RMV to RDS, RENV1-7, RIRQ) are the base's; only the name
    /// differs.
    /// </summary>
    public class accessPulseGenelator_PCL6045BL : accessPulseGenelator
    {
        public accessPulseGenelator_PCL6045BL(Form1 f) : base(f)
        {
        }

        public override void SetInitial_datas()
        {
            base.SetInitial_datas();
            DeviceType = "PCL6045BL";
        }
    }
}
