// Cinemachine, I2 Localization and Realistic Vehicle Physics are only named in using lines: an
// empty namespace stands in for each.
namespace Cinemachine
{
}

namespace I2.Loc
{
}

namespace RVP
{
}
