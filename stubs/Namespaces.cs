// Stand-in for the namespaces of 2D Toolkit's tile maps, HOTween and DOTween: the game only imports them (no type from them is used).
namespace tk2dRuntime.TileMap { }
namespace Holoville.HOTween { }
namespace Holoville.HOTween.Core.Easing { }
namespace DG.Tweening { }
