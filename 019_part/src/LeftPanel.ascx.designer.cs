public partial class Usercontrols_LeftPanel
{
    protected global::Usercontrols_ShrinkPanel spnlCommonUse;
}
