// An item of the catalogue (GlobalDataKeeper.items) is a BaseItem; Item is the shorter name some
// callers use for it.
global using Item = BaseItem;
