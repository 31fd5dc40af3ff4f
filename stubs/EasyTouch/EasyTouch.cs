// Stand-in for EasyTouch's HedgehogTeam.EasyTouch namespace: src/ only names it in a `using` line.

namespace HedgehogTeam.EasyTouch
{
}
