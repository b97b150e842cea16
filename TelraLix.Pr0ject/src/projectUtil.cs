/*
 * Declares an empty class whose only member is a parameterless constructor, holding no state.
 */
using System.Windows;
using System.Windows.Controls;

using ProjIO;

namespace TelraLix.Pr0ject
{
    public class projectUtil
    {
        public projectUtil()
		{
		}
    }
}
