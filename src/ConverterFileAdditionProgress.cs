namespace Converter
{
	public class ConverterFileAdditionProgress : IConverterFileAdditionProgress
	{
		public ConverterFileAdditionProgress()
		{
		}
	}
}
