using System;
using System.Globalization;

namespace UnifiedTools
{
}
