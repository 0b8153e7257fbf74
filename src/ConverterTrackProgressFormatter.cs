/*
 * Stateless formatter with only an empty constructor.
 */
namespace Converter
{
	public class ConverterTrackProgressFormatter : IConverterTrackProgressFormatter
	{
		public ConverterTrackProgressFormatter()
		{
		}
	}
}
