/*
 * Exception that holds the given Driver in a public field for whoever catches it.
 */
using System;

namespace CharacterCreator.Services.Import
{
	class DriverNotFoundException : Exception
	{
		public Driver driver;
		public DriverNotFoundException(Driver driver)
		{
			this.driver = driver;
		}
	}
}
