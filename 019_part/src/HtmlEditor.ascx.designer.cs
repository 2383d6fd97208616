public partial class Usercontrols_HtmlEditor
{
    protected global::Usercontrols_CKEditor CKEditor1;
}
