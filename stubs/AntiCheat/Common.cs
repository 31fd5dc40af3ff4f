// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.Common namespace: src/ only names it in `using` lines.

namespace CodeStage.AntiCheat.Common
{
}
