namespace ValraLix
{
    /// 处理页改变事件的委托
    public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);
}
