/*
 * A base for statistics objects that holds a syntax provider.
 */
namespace Stimulsoft.Database
{
    public class StatisticsBase
	{
		private BaseSyntaxProvider fSyntaxProvider;

        public BaseSyntaxProvider SyntaxProvider
		{
			get
			{
				return fSyntaxProvider;
			}
			set
			{
				SetSyntaxProvider(value);
			}
		}

		public StatisticsBase(BaseSyntaxProvider ASyntaxProvider)
		{
			fSyntaxProvider = ASyntaxProvider;
		}

		/// <summary>
		/// Virtual so subclasses can pass a new provider on to objects they own; the constructor
		/// stores the provider directly and skips this hook.
		/// </summary>
		protected virtual void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			fSyntaxProvider = Value;
		}
	}
}
