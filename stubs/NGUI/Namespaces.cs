// NGUI-side namespace that the game imports and uses nothing from.
namespace NGUI.synelix { }
