// Stand-in for 2D Toolkit's tile map namespace, which MainScript and ThemeManager only name in a
// using; compiled with src/ so that the namespace exists there.
namespace tk2dRuntime.TileMap
{
}
