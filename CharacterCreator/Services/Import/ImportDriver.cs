/*
 * Names two import sources and the contract each importer meets: build character data and report
 * its errors.
 */
using CharacterCreator.Models;
using System.Collections.Generic;

namespace CharacterCreator.Services.Import
{
	enum Driver
	{
		LongStoryShort,
		DMHelpmate
	}

	interface IImportDriver
	{
		CurrentCharacterData Import();
		bool IsHaveErrors();
		List<string> GetErrors();
	}
}
