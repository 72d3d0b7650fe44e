/*
 * Code-behind for a privacy information page that fills its labels with localized text and shows
 * one expandable section at a time, accordion-style. The page is its own BindingContext, so the
 * five bool properties raise OnPropertyChanged on the page, and any bindings to them refresh. Each
 * tap handler first calls CloseAllFrames to reset every arrow and flag, then opens its own section
 * unless it was already open. The hardware back button leads to the start page instead of the
 * default back navigation.
 */
using System;
using Plugin.CrossPlatformTintedImage.Abstractions;
using Save_n_carry.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MasterDetailDatenschutzPage : ContentPage
	{
		
		#region ViewModel Bindings
		
		/// <summary>
		/// Backing field for the Standort section's open state; the setter raises a change
		/// notification on every assignment, even when the value is unchanged, and the other four
		/// properties follow the same pattern.
		/// </summary>
		private bool _StandortVisible;
		public bool StandortVisible
		{
			get => _StandortVisible;
			set
			{
				_StandortVisible = value;
 				OnPropertyChanged(nameof(StandortVisible));
			}
		}

		private bool _FotosMedienDateienVisible;
		public bool FotosMedienDateienVisible
		{
			get => _FotosMedienDateienVisible;
			set
			{
				_FotosMedienDateienVisible = value;
				OnPropertyChanged(nameof(FotosMedienDateienVisible));
			}
		}

		private bool _StorageVisible;
		public bool StorageVisible
		{
			get => _StorageVisible;
			set
			{
				_StorageVisible = value;
				OnPropertyChanged(nameof(StorageVisible));
			}
		}

		private bool _BLEVisible;
		public bool BLEVisible
		{
			get => _BLEVisible;
			set
			{
				_BLEVisible = value;
				OnPropertyChanged(nameof(BLEVisible));
			}
		}

		private bool _NFCVisible;
		public bool NFCVisible
		{
			get => _NFCVisible;
			set
			{
				_NFCVisible = value;
				OnPropertyChanged(nameof(NFCVisible));
			}
		}
		#endregion
		/// <summary>
		/// InitializeComponent must run before SetTexts, because it creates the named elements that
		/// SetTexts writes to; setting BindingContext to the page makes bindings resolve against
		/// the properties declared here.
		/// </summary>
		public MasterDetailDatenschutzPage()
		{
			InitializeComponent();
			SetTexts();
			this.BindingContext = this;
		}
		/// <summary>
		/// Each named element gets its text once from the Datenschutz localization resources; the
		/// Standort section has two description labels, the second holding the BLE-related location
		/// text.
		/// </summary>
		private void SetTexts()
		{
			HeadlineDatenschutz.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Headline;
			Introduction.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Intro;

			Speicherdauer.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Headline_Speicherdauer;
			SpeicherdauerBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Speicherdauer_Descr;

			UebermittlunganDritte.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Dritte_Headline;
			UebermittlunganDritteBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Dritte_Descr;

			Standort.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Standort_Headline;
			ungefaehrerStandort.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Standort_Item1;
			genauerStandort.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Standort_Item2;
			StandortBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Standort_Descr1;
			BLEStandortBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Standort_Descr2;

			FotosMedienDateien.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_FotosMedien_Headline;
			ReadUSBStorage.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_FotosMedien_Item1;
			ChangeUSBStorage.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_FotosMedien_Item2;
			FotosMedienDateienBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_FotosMedien_Descr1;

			Storage.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Storage_Headline;
			ReadStorage.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Storage_Item1;
			ChangeStorage.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Storage_Item2;
			StorageBeschreibung.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Storage_Descr1;

			Sonstiges.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Additional_Headline;
			BLEConnect.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Additional_Item1;
			BLEChangeSettings.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Additional_Item2;
			NFC.Text = AppLanguages.AppResources.Datenschutz.Localization.Datenschutz_Additional_Item3;
		}
		private void CloseAllFrames()
		{
			// The chained assignment sets all four arrows back to 0; the Sonstiges section has one
			// arrow that covers both its BLE and NFC flags.
			StorageArrow.RotationX = SonstigesArrow.RotationX = StandortArrow.RotationX = FotosMedienDateienArrow.RotationX = 0;
			//making all invisible
			StandortVisible = FotosMedienDateienVisible = StorageVisible = BLEVisible = NFCVisible = false;
		}

		/// <summary>
		/// Returning true marks the back press as handled so the default navigation does not run;
		/// GetBackToNewsPage starts the start-page navigation instead.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			base.OnBackButtonPressed();
			GetBackToNewsPage();
			return true;
		}

		private void GetBackToNewsPage()
		{
			// Goes through the static currentMDPage reference, so it depends on that reference
			// being set when the back button is pressed.
			MDPage.currentMDPage.StartseiteClicked();
		}

		private void StandortTapped(object sender, EventArgs e)
		{
			// Tapping an open section just closes everything; tapping a closed one also closes the
			// others first, so at most one section is open at a time.
			if (StandortVisible)
			{
				CloseAllFrames();
			}
			else
			{
				CloseAllFrames();
				// Rotating 180 degrees about the X axis flips the arrow to mark the open state;
				// CloseAllFrames has already set the other arrows back to 0.
				StandortArrow.RotationX = 180;
				StandortVisible = true;
				//hier ist visible zunächst etwas verwirrend. gemeint ist die Darstellung der Unterkategorien.
			}
		}

		private void FotosMedienDateienTapped(object sender, EventArgs e)
		{
			if (FotosMedienDateienVisible)
			{
				CloseAllFrames();
			}
			else
			{
				CloseAllFrames();
				FotosMedienDateienArrow.RotationX = 180;
				FotosMedienDateienVisible = true;
				//hier ist visible zunächst etwas verwirrend. gemeint ist die Darstellung der Unterkategorien.
			}
		}

		private void StorageTapped(object sender, EventArgs e)
		{
			if (StorageVisible)
			{
				CloseAllFrames();
			}
			else
			{
				CloseAllFrames();
				StorageArrow.RotationX = 180;
				StorageVisible = true;
				//hier ist visible zunächst etwas verwirrend. gemeint ist die Darstellung der Unterkategorien.
			}
		}

		private void SonstigesTapped(object sender, EventArgs e)
		{
			// The Sonstiges section owns two flags, so either one being true counts as open;
			// opening sets both, and CloseAllFrames clears both.
			if (BLEVisible || NFCVisible)
			{
				CloseAllFrames();
			}
			else
			{
				CloseAllFrames();
				SonstigesArrow.RotationX = 180;
				NFCVisible = true;
				BLEVisible = true;
				//hier ist visible zunächst etwas verwirrend. gemeint ist die Darstellung der Unterkategorien.
			}
		}
	}
}
