/*
 * Lets the user pick the app language and then restarts the main page in that language. The
 * constructor preselects English when the stored "LangSelection" is "en-US" and Norwegian
 * otherwise. The Navigation command applies a culture from the flags, checking English, then
 * Nynorsk, then defaulting to "nb-NO". It stores the code, then replaces the main page: the
 * master-detail page if user data is stored, else a login page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using SelriTor.Models;
using SelriTor.APIServices.APIModels;
using SelriTor.Resources;
using SelriTor.Utility;
using SelriTor.Views;
using Xamarin.Forms;

namespace SelriTor.ViewModels
{
    class LangSelectionViewModal : BaseViewModel
    {
        #region Private Variables
        /// <summary>
        /// Navigation checks English first, so if several flags are true English wins.
        /// </summary>
        bool english, norwegian, norwegianNynorsk;
        string seletedLang;
        List<LanguageSelection> langColletion;
        Command navigation;
        #endregion

        #region Public Properties
        public LangSelectionViewModal()
        {
            // Any other stored value, including "nn-NO" or none, preselects Norwegian, so Nynorsk
            // is never preselected here.
            if (Helper.GetUserData("LangSelection") == "en-US")
            {
                English = true;
            }
            else
            {
                Norwegian = true;
            }
           
            langColletion = FillCollection();
        }

        public bool English { get { return english; } set { english = value; OnPropertyChanged("English"); } }
        public bool Norwegian { get { return norwegian; } set { norwegian = value; OnPropertyChanged("Norwegian"); } }
        public bool NorwegianNynorsk { get { return norwegianNynorsk; } set { norwegianNynorsk = value; OnPropertyChanged("NorwegianNynorsk"); } }

        public string SeletedLang { get { return seletedLang; } set { seletedLang = value; OnPropertyChanged("SeletedLang"); } }
        public List<LanguageSelection> LangColletion { get { return langColletion; } set { langColletion = value; } }
        #endregion

        #region Private Method
        /// <summary>
        /// Holds just the two entries English and Norwegian; there is no Nynorsk entry.
        /// </summary>
        public List<LanguageSelection> FillCollection()
        {
            List<LanguageSelection> language = new List<LanguageSelection>() {
            new LanguageSelection(){LangId="1",LangValue = "English"},
            new LanguageSelection(){LangId="2",LangValue = "Norwegian"}
            };
            return language;
        }
        #endregion

        #region Command Getter
        public Command Navigation
        {
            get
            {
                return navigation ?? (navigation = new Command((args) =>
                {
                    try
                    {
                        string userObj = Helper.GetUserData("UserData");
                        LoginResponse loginResponse = JsonConvert.DeserializeObject<LoginResponse>(userObj);
                        if (English)
                        {
                            var culturenew = CultureInfo.GetCultureInfo("en-US");
                            LocalizationResourceManager.Instance.SetCulture(culturenew);
                            Helper.AddPreferencesData("LangSelection", "en-US");
                        }
                        else if (NorwegianNynorsk)
                        {
                            var culturenew = CultureInfo.GetCultureInfo("nn-NO");
                            LocalizationResourceManager.Instance.SetCulture(culturenew);
                            Helper.AddPreferencesData("LangSelection", "nn-NO");
                        }
                        else
                        {
                            // Taken whenever neither English nor NorwegianNynorsk is set, which
                            // covers the Norwegian choice.
                            var culturenew = CultureInfo.GetCultureInfo("nb-NO");
                            LocalizationResourceManager.Instance.SetCulture(culturenew);
                            Helper.AddPreferencesData("LangSelection", "nb-NO");
                        }

                        // The stored user JSON decides where the app goes; the role id comparison
                        // sets the master-detail page's last argument.
                        if (!string.IsNullOrEmpty(userObj))
                        {
                            Application.Current.MainPage = new SelriTorMasterDetailPage("",false,0,loginResponse.data.roleId == "56578348-2c97-44b3-bb1b-831e7962b881");
                        }
                        else
                        {
                            Application.Current.MainPage = new NavigationPage(new LoginPage());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a missing user object, is reported here and
                        // leaves the current main page in place.
                        Helper.GlobalErrorTrashing(ex);
                    }

                }));
            }
        }
        #endregion

    }
}
