/*
 * Static helpers that turn event-driven popups and pages into awaitable calls that return the
 * user's choice. Most async methods build a page, subscribe to its result and cancel events, then
 * await a thread-pool task that spins on a captured bool until a handler or the CancellationToken
 * sets it; some then close the page, and the using block disposes it. Handlers copy the event
 * sender into a captured result, so each method returns a preset default when the user cancels,
 * the token fires, or the sender is null or of another type. The two callback overloads skip the
 * wait and call the supplied Action from the event handlers instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views;
using Save_n_carry.Views.BluetoothLE;
using Save_n_carry.Views.Calendar;
using Save_n_carry.Views.RCPopUpPages;
using static Save_n_carry.Models.Helper.CustomListClass;
using static Save_n_carry.Models.Project.SchaltzeitStructClass;
using static Save_n_carry.Views.InputPopUp;
using static Save_n_carry.Views.RCPopUpPages.ZusammenfassungPopUpPage;

namespace Save_n_carry.Models.DisplayActionModel
{
    public static class DisplayActionModel
    {
        /// <summary>
        /// Returns an Item whose en_PopUpResult stays CANCEL_CLICKED unless OkClickedEvent delivers
        /// an Item as sender. Cancel, the token, or an OK sender that is not an Item all end the
        /// wait with that default; an OK raise with a null sender is ignored and the wait goes on.
        /// </summary>
        public static async Task<Item> CreateCustomDisplayActionAsync(string Headline, List<CustomDisplayActionList> ItemsToChooseFrom, CustomDisplayActionList ItemToScrollTo = null, int MaxValuesVisible = 10, int ItemHeightDefine = 35, bool EntryVisible = false, string EntryPlaceholder = null, string EntryText = null, CancellationToken cancelToken = new CancellationToken(), bool IsMultiSelction = false)
        {
            CustomDisplayAction displayAction = new CustomDisplayAction(Headline, ItemsToChooseFrom, MaxValuesVisible, ItemHeightDefine, ItemToScrollTo, EntryVisible, EntryPlaceholder, EntryText, IsMultiSelction);

            Item ItemChoosen = null;
            ItemChoosen = new Item();
            // Preset so that every path except a successful OK cast returns a cancel result.
            ItemChoosen.en_PopUpResult = DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED;

            displayAction.OpenCustomDisplayAction();

            bool DisplayActionOpen = true;

            //wait for User to select an item
            displayAction.CancelClickedEvent += (s, e) =>
            {
                DisplayActionOpen = false;
            };

            displayAction.OkClickedEvent += (s, e) =>
            {
                if (s != null)
                {
                    try
                    {
                        ItemChoosen = (Item)s;        //if user didn't click cancel clicked event this will fail
                    }
                    catch { }

                    DisplayActionOpen = false;
                }
            };

            // Spins on a pool thread without sleeping until a handler or the token clears the
            // flag; the token is only checked inside this loop, so cancellation takes effect on
            // its next pass.
            await Task.Factory.StartNew(() =>
            {
                while (DisplayActionOpen == true)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        DisplayActionOpen = false;
                    }
                }
            });

            // Closed after the wait whichever way it ended, including token cancellation.
            await displayAction.CloseCustomDisplayAction();

            return ItemChoosen;
        }

        /// <summary>
        /// Callback form that returns right after opening. Cancel invokes Callback with the preset
        /// CANCEL_CLICKED Item; OK with an Item sender invokes it with that Item, and OK with a
        /// sender of another type falls to the catch and invokes it with the preset. A null OK
        /// sender produces no callback.
        /// </summary>
        public static void CreateCustomDisplayAction(string Headline, List<CustomDisplayActionList> ItemsToChooseFrom, Action<Item> Callback, CustomDisplayActionList ItemToScrollTo = null, int MaxValuesVisible = 10, int ItemHeightDefine = 35, bool EntryVisible = false, string EntryPlaceholder = null, string EntryText = null, bool IsMultiSelction = false)
        {
            CustomDisplayAction displayAction = new CustomDisplayAction(Headline, ItemsToChooseFrom, MaxValuesVisible, ItemHeightDefine, ItemToScrollTo, EntryVisible, EntryPlaceholder, EntryText, IsMultiSelction);

            Item ItemChoosen = null;
            ItemChoosen = new Item();
            ItemChoosen.en_PopUpResult = DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED;

            displayAction.OpenCustomDisplayAction();

            //wait for User to select an item
            displayAction.CancelClickedEvent += (s, e) =>
            {
                Callback?.Invoke(ItemChoosen);
            };

            displayAction.OkClickedEvent += (s, e) =>
            {
                if (s != null)
                {
                    try
                    {
                        ItemChoosen = (Item)s;        //if user didn't click cancel clicked event this will fail
                        Callback?.Invoke(ItemChoosen);
                    }
                    catch { Callback?.Invoke(ItemChoosen); }

                }
            };
        }

        /// <summary>
        /// Same flow as the single-choice version, but the OK sender is cast to List&lt;Item&gt;.
        /// Cancel, token cancellation or a sender of another type return the empty list created
        /// here; a null OK sender is ignored and the wait continues.
        /// </summary>
        public static async Task<List<Item>> CreateCustomDisplayActionMultiSelectionAsync(string Headline, List<CustomDisplayActionList> ItemsToChooseFrom, CustomDisplayActionList ItemToScrollTo = null, int MaxValuesVisible = 10, int ItemHeightDefine = 35, bool EntryVisible = false, string EntryPlaceholder = null, string EntryText = null, CancellationToken cancelToken = new CancellationToken(), bool IsMultiSelction = false)
        {
            CustomDisplayAction displayAction = new CustomDisplayAction(Headline, ItemsToChooseFrom, MaxValuesVisible, ItemHeightDefine, ItemToScrollTo, EntryVisible, EntryPlaceholder, EntryText, IsMultiSelction);

            
            List<Item> ItemsChoosen = null;
            ItemsChoosen = new List<Item>();


            displayAction.OpenCustomDisplayAction();

            bool DisplayActionOpen = true;

            //wait for User to select an item
            displayAction.CancelClickedEvent += (s, e) =>
            {
                DisplayActionOpen = false;
            };

            displayAction.OkClickedEvent += (s, e) =>
            {
                if (s != null)
                {
                    try
                    {
                        ItemsChoosen = (List<Item>)s;        //if user didn't click cancel clicked event this will fail
                    }
                    catch { }

                    DisplayActionOpen = false;
                }
            };

            await Task.Factory.StartNew(() =>
            {
                while (DisplayActionOpen == true)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        DisplayActionOpen = false;
                    }
                }
            });

            await displayAction.CloseCustomDisplayAction();

            return ItemsChoosen;
        }

        /// <summary>
        /// Pushes a SchaltzeitPage onto the main page's navigation stack and waits until its
        /// PageClosedEvent fires. A non-null sender is returned as the edited
        /// SchaltzeitStructClass, a null sender returns null. No token is taken, so that event is
        /// the only way to end the wait.
        /// </summary>
        public static async Task<SchaltzeitStructClass> CreateEditPageAsync(SchaltzeitStructClass SWTToEdit, UserProject userProject, int clickedPosition = -1)
        {
            SchaltzeitStructClass newSWT = null;

            using (SchaltzeitPage SWTEditPage = new SchaltzeitPage(SWTToEdit, userProject, clickedPosition))
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(SWTEditPage);

                bool ClosePage = false;
                SWTEditPage.PageClosedEvent += (s, e) => 
                {
                    if(s != null)
                    { 
                        newSWT = (SchaltzeitStructClass)s;
                    }
                    ClosePage = true;
                };

                // Empty spin loop that holds a pool thread until the close handler sets ClosePage.
                await Task.Factory.StartNew(() =>
                {
                    do
                    { }
                    while (ClosePage == false);
                });
            }

            return newSWT;
        }

        /// <summary>
        /// Waits for InputEntryPopUp.InputChanged. The flag is set before the null check, so a null
        /// sender still ends the wait and the method returns a fresh empty Item, just as it does on
        /// token cancellation.
        /// </summary>
        public static async Task<Item> CreatePinCodeInputPageAsync(string Titel, string Placeholder, CancellationToken canelToken = default)
        {
            Item userInput = new Item();
            using (InputEntryPopUp InputDialog = new InputEntryPopUp(Titel, Placeholder))
            {
                bool IsUserFinished = false;
                InputDialog.InputChanged += (s, e) =>
                {
                    IsUserFinished = true;
                    if (s == null)
                    { return; }

                    userInput = (Item)s;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (IsUserFinished == false)
                    {
                        if (canelToken.IsCancellationRequested)
                        {
                            IsUserFinished = true;
                        }
                    }
                });
            }
            return userInput;
        }

        /// <summary>
        /// Same pattern as the pin-code input, using an InputPopUp that also receives DeviceNumber
        /// and UsePrefix; cancel, token or a null sender return a new empty Item.
        /// </summary>
        public static async Task<Item> CreateInputPageAsync(string Titel, string Placeholder, string DeviceNumber = null, bool UsePrefix = false, CancellationToken canelToken = new CancellationToken())
        {
            Item userInput = new Item();

            using (InputPopUp RenameDialog = new InputPopUp(Titel, Placeholder, DeviceNumber, UsePrefix))
            {
                bool IsUserFinished = false;
                RenameDialog.InputChanged += (s, e) =>
                {
                    IsUserFinished = true;
                    if (s == null)
                    { return; }

                    userInput = (Item)s;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (IsUserFinished == false)
                    {
                        if (canelToken.IsCancellationRequested)
                        {
                            IsUserFinished = true;
                        }
                    }
                });
            }
            return userInput;
        }

        /// <summary>
        /// Shows an AlertPopUpPage with its Cancel and OK buttons shown per IsCancelVisible and
        /// IsOkVisible, and returns the Item sent with InputChanged, or an empty Item on a null
        /// sender or token cancellation.
        /// </summary>
        public static async Task<Item> CreateAlertPopUpPageAsync(string Titel, string AlertMessage, bool IsCancelVisible = false, CancellationToken canelToken = new CancellationToken(), bool IsOkVisible = true)
        {
            Item userInput = new Item();
            using (AlertPopUpPage AlertDialog = new AlertPopUpPage(Titel, AlertMessage, IsCancelVisible, IsOkVisible))
            {
                bool IsUserFinished = false;
                AlertDialog.InputChanged += (s, e) =>
                {
                    IsUserFinished = true;
                    if (s == null)
                    { return; }

                    userInput = (Item)s;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (IsUserFinished == false)
                    {
                        if (canelToken.IsCancellationRequested)
                        {
                            IsUserFinished = true;
                        }
                    }
                });
            }
            return userInput;
        }

        /// <summary>
        /// Returns the BLEDeviceStruct picked on the scan page, or null when the scan is canceled,
        /// the selection sender is null or the token fires; OpenPage is awaited before the handlers
        /// are attached.
        /// </summary>
        public static async Task<BLEDeviceStruct> CreateBLEScanPage(CancellationToken token, BLEDeviceStruct DeviceFilter = null)
        {
            BLEDeviceStruct userInput = null;

            using (ScanDevicePage BLEScanPage = new ScanDevicePage(DeviceFilter))
            {
                await BLEScanPage.OpenPage();

                bool IsUserFinished = false;
                BLEScanPage.BLEDeviceSelectedEvent += (s, e) =>
                {
                    IsUserFinished = true;
                    if (s == null)
                    { return; }

                    userInput = (BLEDeviceStruct)s;
                };

                BLEScanPage.ScanForDevicesCanceled += (s, e) =>
                {
                    IsUserFinished = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (IsUserFinished == false)
                    {
                        if (token.IsCancellationRequested)
                        {
                            IsUserFinished = true;
                        }
                    }
                });
                // Closes the page on every exit from the wait, including token cancellation,
                // before the using block disposes it.
                await BLEScanPage.ClosePage();
            }
            return userInput;
        }

        /// <summary>
        /// Returns the CalenderHelperClass sent by OkClicked; Cancel or the token return the
        /// default instance (Day and Month -1, Year 1996). An OkClicked with a null sender returns
        /// before setting the flag, so the wait continues until a later OK, a Cancel or the token.
        /// </summary>
        public static async Task<CalenderHelperClass> CreateCalenderPage(SchaltzeitStructClass SWT, CalendarPopUpView.en_DateType dateType, CancellationToken cancelToken = new CancellationToken())
        {
            CalenderHelperClass result = new CalenderHelperClass();

            using (CalendarPopUpView CalenderView = new CalendarPopUpView(SWT, dateType))
            {
                CalenderView.OpenPage();

                bool isUserFinished = false;

                CalenderView.OkClicked += (s, e) =>
                {
                    
                if (s == null)
                    { return; }

                result = (CalenderHelperClass)s;
                    isUserFinished = true;
                
                };

                CalenderView.CancelClicked += (s, e) =>
                {
                    isUserFinished = true;
                };

                await Task.Factory.StartNew(() =>
                 {
                     while (isUserFinished == false)
                     {
                         if (cancelToken.IsCancellationRequested)
                         {
                             isUserFinished = true;
                         }
                     }
                 });
                // Called on every exit from the wait, before disposal.
                CalenderView.ClosePage();
            }
            return result;

        }
        /// <summary>
        /// The result starts with OkClicked false and an empty TransferItems list, which is what
        /// Cancel or the token return. Save with a list sender fills both; Save with a null sender
        /// is ignored and the wait continues.
        /// </summary>
        public static async Task<TransferSeletionHelperClass> createTransferSelectionPage(UserProject userProject, CancellationToken cancelToken = new CancellationToken())
        {
            TransferSeletionHelperClass result = new TransferSeletionHelperClass(); 

            using (MyPopUpMultiListViewPage TransferPage = new MyPopUpMultiListViewPage(userProject, CheckItem.enumTyp.Transfer))
            {
                bool InteractionFinished = false;

                TransferPage.CancelClickedEvent += (s, e) =>
                {
                    InteractionFinished = true;
                };

                TransferPage.SaveClickedEvent += (s, e) =>
                {
                    if (s == null)
                    { return; }

                    result.TransferItems = (List<CheckItem>)s;
                    result.OkClicked = true;
                    InteractionFinished= true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (InteractionFinished == false)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            InteractionFinished = true;
                        }
                    }
                });
            }
            return result;
        }

        /// <summary>
        /// Passes the current weekday flags to RCWeekdayPopUpPage and returns the CheckItem list
        /// from WeekdaysChanged. Any raise ends the wait; a null sender, like token cancellation,
        /// returns the empty list.
        /// </summary>
        public static async Task<List<CheckItem>> CreateWeekdayPageAsync(bool[] CurrentlyActivatedWeekdays, CancellationToken cancelToken = new CancellationToken())
        {
            using (RCWeekdayPopUpPage WeekdayPage = new RCWeekdayPopUpPage(CurrentlyActivatedWeekdays))
            {
                List<CheckItem> NewWeekdays = new List<CheckItem>();
                bool UserChangedWeeksDaysOrCanceled = false;

                WeekdayPage.WeekdaysChanged += (s, e) =>
                {
                    if (s != null)
                    {
                        NewWeekdays = (List<CheckItem>)s;
                    }
                    UserChangedWeeksDaysOrCanceled = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (UserChangedWeeksDaysOrCanceled == false)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            UserChangedWeeksDaysOrCanceled = true;
                        }
                    }
                });
                // Returned inside the using block, so the page is disposed after the list is
                // taken.
                return NewWeekdays;
            }
        }

        /// <summary>
        /// Returns the function string sent by FunctionChanged, or string.Empty when the sender is
        /// null or the token fires.
        /// </summary>
        public static async Task<string> CreateRCFunctionPageAsync(IEnumerable<Views.RCPopUpPages.FunctionPage.RCFunctionClass> AvailableFunctionsList, Views.RCPopUpPages.FunctionPage.RCFunctionClass ItemToHighlight, CancellationToken cancelToken = new CancellationToken())
        {
            string NewFunction = string.Empty;

            using (Views.RCPopUpPages.FunctionPage _FunctionPage = new Views.RCPopUpPages.FunctionPage(AvailableFunctionsList, ItemToHighlight))
            {
                bool UserChangedFunctionOrCanceled = false;

                _FunctionPage.FunctionChanged += (s, e) =>
                {
                    if (s != null)
                    {
                        NewFunction = (string)s;
                    }
                    UserChangedFunctionOrCanceled = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (UserChangedFunctionOrCanceled == false)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            UserChangedFunctionOrCanceled = true;
                        }
                    }
                });

                // Any exception from ClosePage is swallowed so the chosen function is still
                // returned.
                try
                {
                    await _FunctionPage.ClosePage();
                }
                catch (Exception e) { }
            }

            return NewFunction;
        }

        /// <summary>
        /// Awaitable slider page: a string value is parsed into AstroOffset and a double value is
        /// stored in dValue, and both set UserSavedValue. The page settings below are queued with
        /// BeginInvokeOnMainThread, so they may be applied after the ValueChanged handler is
        /// attached.
        /// </summary>
        public static async Task<AstroSliderHelperClass> CreateSliderPageAsync(string Headline, double SliderMinValue, double SliderMaxValue,
                                                                                                int AnzeigeMinValue, int AnzeigeMaxValue, double Step, string SliderValue, double SliderWidthRequest,
                                                                                                bool isTime = true, string SecondHeadline = "", bool IsAstro = true, int RoundToDecimal = 0, string ValuePreFix = "", CancellationToken cancelToken = new CancellationToken())
        { 
            using (Views.RCPopUpPages.SliderPage _AstroPage = new Views.RCPopUpPages.SliderPage(Headline, SliderMinValue, SliderMaxValue, AnzeigeMinValue, AnzeigeMaxValue, Step, SliderValue, SliderWidthRequest, isTime, SecondHeadline, RoundToDecimal))
            {
               Xamarin.Forms.Device.BeginInvokeOnMainThread(() => 
                {
                    _AstroPage.Einheit_Label = ValuePreFix;
                    _AstroPage.isAstro = IsAstro;
                    _AstroPage.SliderMinValue = SliderMinValue;
                    _AstroPage.SliderMaxValue = SliderMaxValue;
                }
                );
                AstroSliderHelperClass result = new AstroSliderHelperClass();
                
                bool AstroChangedOrCanceled = false;

                _AstroPage.ValueChanged += (type, svalue, dvalue) =>
                {
                    if(type == SliderPageReturnValues.en_String)
                    {
                        string Slidervalue = svalue;    //default is '-' or '+' or is '±'

                        // Strips the unit, e.g. "-15 min" becomes "-15".
                        Slidervalue = Slidervalue.Replace(" min", "");

                        // A '+' or '±' anywhere selects this branch and the first character is
                        // dropped: "+30" gives 30, "±0" gives 0.
                        if (Slidervalue.Contains("+") || Slidervalue.Contains("±"))
                        {
                            result.AstroOffset = short.Parse(Slidervalue.Remove(0, 1));
                        }
                        else if (Slidervalue.Contains("-"))
                        {
                            // Trace: "-15" drops the sign, parses 15, is negated to -15 and sets
                            // IsNegative.
                            result.AstroOffset = short.Parse(Slidervalue.Remove(0, 1));
                            result.AstroOffset *= -1;
                            result.IsNegative = true;
                        }
                        else
                        {
                            // Unsigned text such as "20" parses to 20; text short.Parse cannot
                            // read throws here, before the flag below is set.
                            result.AstroOffset = short.Parse(Slidervalue);
                        }
                        result.UserSavedValue = true;
                    }
                    else if (type == SliderPageReturnValues.en_Double)
                    {
                        result.UserSavedValue = true;
                        result.dValue = dvalue;
                    }
                    // Any ValueChanged raise ends the wait; a type other than string or double
                    // leaves UserSavedValue false.
                    AstroChangedOrCanceled = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (AstroChangedOrCanceled == false)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            AstroChangedOrCanceled = true;
                        }
                    }
                });
                // On token cancellation this is the fresh instance: AstroOffset 0, dValue NaN,
                // UserSavedValue false.
                return result;
            }
        }

        /// <summary>
        /// Callback form; it returns at once, and the page closes itself on Ok or Cancel.
        /// </summary>
        public static void CreateSliderPageAsync(string Headline, double SliderMinValue, double SliderMaxValue,
                                                                                                int AnzeigeMinValue, int AnzeigeMaxValue, double Step, string SliderValue, double SliderWidthRequest, Action<AstroSliderHelperClass> Callback,
                                                                                                bool isTime = true, string SecondHeadline = "", bool IsAstro = true, int RoundToDecimal = 0, string ValuePreFix = "", CancellationToken cancelToken = new CancellationToken())
        {
            Views.RCPopUpPages.SliderPage _AstroPage = new Views.RCPopUpPages.SliderPage(Headline, SliderMinValue, SliderMaxValue, AnzeigeMinValue, AnzeigeMaxValue, Step, SliderValue, SliderWidthRequest, isTime, SecondHeadline, RoundToDecimal);
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    _AstroPage.Einheit_Label = ValuePreFix;
                    _AstroPage.isAstro = IsAstro;
                    _AstroPage.SliderMinValue = SliderMinValue;
                    _AstroPage.SliderMaxValue = SliderMaxValue;
                });

                // One result instance is shared by every ValueChanged raise, so a field set by an
                // earlier raise, such as IsNegative, stays set in later callbacks.
                AstroSliderHelperClass result = new AstroSliderHelperClass();

                _AstroPage.ValueChanged += (type, svalue, dvalue) =>
                {
                    if (type == SliderPageReturnValues.en_String)
                    {
                        string Slidervalue = svalue.Replace(" min", "");

                        if (Slidervalue.Contains("+") || Slidervalue.Contains("±"))
                        {
                            string withoutSign = Slidervalue.Remove(0, 1);

                            // The colon form is read as minutes and seconds: "+01:30 min" becomes
                            // "01:30", giving 90 seconds. If TryParseExact fails, AstroOffset
                            // keeps its previous value.
                            if (withoutSign.Contains(":"))
                            {
                                if (TimeSpan.TryParseExact(withoutSign, "mm\\:ss", null, out TimeSpan offset))
                                {
                                    result.AstroOffset = (int)offset.TotalSeconds;
                                }
                            }
                            else
                            {
                                result.AstroOffset = short.Parse(withoutSign);
                            }
                        }
                        else if (Slidervalue.Contains("-"))
                        {
                            // Only whole numbers are read after '-': "-15" gives -15 and sets
                            // IsNegative.
                            result.AstroOffset = -short.Parse(Slidervalue.Remove(0, 1));
                            result.IsNegative = true;
                        }
                        else if (Slidervalue.Contains(":"))
                        {
                            // Unsigned colon form, e.g. "02:00" gives 120 seconds.
                            if (TimeSpan.TryParseExact(Slidervalue, "mm\\:ss", null, out TimeSpan offset))
                            {
                                result.AstroOffset = (int)offset.TotalSeconds;
                            }
                        }
                        else
                        {
                            result.AstroOffset = short.Parse(Slidervalue);
                        }
                        // Set even when a colon form failed to parse.
                        result.UserSavedValue = true;
                    }
                    else if (type == SliderPageReturnValues.en_Double)
                    {
                        result.UserSavedValue = true;
                        result.dValue = dvalue;
                    }

                    // Called on every raise, including types other than string or double, which
                    // pass the result on unchanged.
                    Callback?.Invoke(result);
                };
            }
        }

        /// <summary>
        /// Returns the bool sent by the summary page's ValueChanged; a null sender or token
        /// cancellation return false.
        /// </summary>
        public static async Task<bool> CreateOverViewPageAsync(string HeadLine, List<OverViewClass> OverViewList, CancellationToken cancelToken = new CancellationToken())
        {
            bool UserSavedValues = false;

            using (ZusammenfassungPopUpPage OverViewPage = new ZusammenfassungPopUpPage(HeadLine, OverViewList))
            {
                bool UserClickedCancelOrSave = false;

                OverViewPage.ValueChanged += (s, e) =>
                {
                    if (s != null)
                    {
                        UserSavedValues = (bool)s;
                    }
                    UserClickedCancelOrSave = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    while (UserClickedCancelOrSave == false)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            UserClickedCancelOrSave = true;
                        }
                    }
                });
            }
            return UserSavedValues;
        }

        /// <summary>
        /// Forwards to the display-action helper with at most 4 visible rows of height 70, the
        /// entry shown, its placeholder left default and NewNamePlaceHolder passed as the entry's
        /// text; the title is the localized PopUp_Titel resource.
        /// </summary>
        public static async Task<Item> CreateSaveAsPopUp(string Headline, List<CustomDisplayActionList> ListOfItemsToChooseFrom, string NewNamePlaceHolder, CancellationToken cancelToken = new CancellationToken())
        {
            return await CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.PopUp_Titel, ListOfItemsToChooseFrom, null, 4, 70, true, default, NewNamePlaceHolder, cancelToken, false);
        }

        /// <summary>
        /// Waits in an empty spin loop until CloseBlockedImportPage fires, whatever its sender; no
        /// token is taken, so that event is the only way out.
        /// </summary>
        public static async Task CreateBlockedImportListPageAsync(string Headline, List<SchaltzeitStructClass> BlockedSWTList)
        {
            using (BlockedImportPage blockedImportPage = new BlockedImportPage(Headline, BlockedSWTList))
            {
                bool UserClicked_Save = false;
                blockedImportPage.CloseBlockedImportPage += (s, e) =>
                    {
                        UserClicked_Save = true;
                    };

                await Task.Factory.StartNew(() =>
                {
                    do
                    { }
                    while (UserClicked_Save == false);
                });
            }
        }

        /// <summary>
        /// Shows the two localized disconnect messages joined by a newline, with only OK visible
        /// and a token that never cancels, so it waits for the user.
        /// </summary>
        public static async Task CreateBLE_Disconnected_Transfer_AlertPopUp()
        {
            await CreateAlertPopUpPageAsync("Connection", AppLanguages.AppResources.Notifications.Localization.BLE_TransferError_Disconnected_part1 + "\n" + AppLanguages.AppResources.Notifications.Localization.BLE_TransferError_Disconnected_part2, false, new CancellationToken(), true);
        }
    }
}
