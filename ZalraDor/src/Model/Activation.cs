/*
 * Declares an empty sealed model type with only a parameterless constructor.
 */
using System.Windows.Controls;

namespace ZalraDor.Model
{
	public sealed class Activation
	{
		public Activation()
		{ }
	}
}
