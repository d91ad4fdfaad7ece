// Outside libraries' namespaces that the game's files import but from which they use nothing.
namespace CielaSpike { }
namespace DG.Tweening { }
namespace RTLTMPro { }
namespace UnityAsync { }
namespace FlatBuffers { }
