public partial class Usercontrols_LeftStudioPanel
{
    protected global::Usercontrols_ShrinkStudioPanel ShrinkStudioPanel1;
    protected global::Usercontrols_ShrinkStudioPanel ShrinkStudioPanel2;
    protected global::Usercontrols_ShrinkStudioPanel ShrinkStudioPanel3;
    protected global::Usercontrols_ShrinkStudioPanel ShrinkStudioPanel5;
    protected global::Usercontrols_ShrinkStudioPanel ShrinkStudioPanel6;
}
