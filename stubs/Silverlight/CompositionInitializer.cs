// Stand-in for Silverlight's CompositionInitializer (System.ComponentModel.Composition.Initialization),
// built on the real MEF package.
using System.ComponentModel.Composition.Hosting;
using System.Runtime.CompilerServices;
using System.Windows;

namespace System.ComponentModel.Composition
{
	/// <summary>
	/// Satisfies a part's imports from one container for the application, over the parts of the
	/// application's assembly.
	/// </summary>
	public static class CompositionInitializer
	{
		private static readonly ConditionalWeakTable<Application, CompositionContainer> Containers = new ConditionalWeakTable<Application, CompositionContainer>();

		public static void SatisfyImports( object part )
		{
			var container = Containers.GetValue( Application.Current, application => new CompositionContainer( new AssemblyCatalog( application.GetType().Assembly ) ) );
			container.SatisfyImportsOnce( part );
		}
	}
}
