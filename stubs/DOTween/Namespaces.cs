// Stand-in for DOTween (DG.Tweening): its sub-namespaces that src/ only names in `using` lines.

namespace DG.Tweening.Core
{
}

namespace DG.Tweening.Core.Enums
{
}

namespace DG.Tweening.Core.Easing
{
}
