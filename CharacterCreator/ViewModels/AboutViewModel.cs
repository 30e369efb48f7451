/*
 * Exposes the executing assembly's version as a bindable Version string, raising change
 * notification through SetField whenever it is set.
 */
using CharacterCreator.Services;
using System;
using System.Reflection;

namespace CharacterCreator.ViewModels
{
	class AboutViewModel : Notifier
	{
		string version = "0.0";
		public string Version
		{
			get { return version; }
			set { SetField(ref version, value, nameof(Version)); }
		}


		public AboutViewModel()
		{
			Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

    }
}
