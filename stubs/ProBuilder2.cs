// Stand-in for the mesh-editing asset's namespace: Player.cs names it and calls nothing in it.
namespace ProBuilder2.MeshOperations { }
