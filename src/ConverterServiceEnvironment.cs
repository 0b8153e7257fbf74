/*
 * Keeps the native manager pointer supplied through Init, replacing any earlier one.
 */
namespace Converter
{
	using System;

	public class ConverterServiceEnvironment : IConverterServiceEnvironment
	{
		private unsafe ITormeraManager* _pTormeraManager;

		public unsafe void Init(ITormeraManager* pTormeraManager)
		{
			_pTormeraManager = pTormeraManager;
		}

		public ConverterServiceEnvironment()
		{
		}
	}
}
