/*
 * Declares enumerations for background fill areas, collapse button placement, screen split
 * layouts, color sort order, hit-test results and panel collapse state. They carry no logic of
 * their own.
 */
namespace Veltetec.oComponent
{
    public enum BackImageRect
    {
        WholeRect,//整体模式，指背景的填充区域是控件的整体区域，包括标题区域和控件自身区域；背景图直接绘制；
        ClientRect,//客户端模式，背景被填充在除了标题栏的剩余的部分，绘制时需要获取标题栏的宽度和值；
        TitleBarRect,//标题栏模式，背景被填充在控件的标题栏内
    }

    /// <summary>
    /// 窗口的不同部分
    /// </summary>
    public enum CollapseButtonPosition
    {
        None,
        Left,
        Right,
        Top,
        Bottom
    };

    /// <summary>
    /// 分割模式
    /// </summary>
    public enum SplitMode
    {
        OneScreen,
        TwoScreen,
        FourScreen,
        TwoScreenAdd
    };

    /// <summary>
    /// 颜色选择器颜色排序方式
    /// </summary>
    public enum ColorSortMode
    {
        Value,
        Brightness,
        Hue
    }
    /// <summary>
    /// It has no access modifier, so it is internal to this assembly, unlike the public enums
    /// around it.
    /// </summary>
    enum HistTest
    {
        None,
        Button,
        Spliter
    }
    /// <summary>
    /// 控件的展开和收缩的各种状态
    /// </summary>
    public enum CollapsePanel
    {
        /// <summary>
        /// The explicit values 0, 1 and 2 let these members be stored or compared as integers.
        /// </summary>
        None = 0,
        Panel1 = 1,
        Panel2 = 2
    };
    /// <summary>
    /// 控件的收缩和展开的状态
    /// </summary>
    public enum CollapseStatus
    {
        Collapsed = 0,
        Expanded = 1
    };
}
