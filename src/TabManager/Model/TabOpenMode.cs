using GrapeCity.Forguncy.Commands;
using GrapeCity.Forguncy.Plugin;
using Newtonsoft.Json;

namespace TabManager.Model
{
    // 页面打开方式
    public enum TabOpenMode
    {
        /// <summary>
        /// 每次都打开新标签页
        /// </summary>
        AlwaysOpenNewTab,
        /// <summary>
        /// 页面存在时打开已有标签页，并总是刷新页面
        /// </summary>
        OpenExistedTabAlwaysReload,
        /// <summary>
        /// 页面存在时打开已有标签页，并且当数据发生变化时刷新页面
        /// </summary>
        OpenExistedTabOnlyReloadWhenPassedDataChange
    }
}
