// The namespace TileMap.cs names with "using CommonCollisionCS;". TileMap uses nothing from it:
// the collision functions it stood for are CollisionFunctions, in namespace TileEngine.
namespace CommonCollisionCS
{
}
