/*
 * Builds the per-channel function descriptions for two clock models, the SC88 and the SC98, which
 * differ only in the extra entries they allow. Each public generator first builds one list of two
 * function types, Standard and Astro, each with its allowed switching functions and switching
 * types. It then walks channels 1 to ChannelCount and creates one ClockChannelFunctions per
 * channel. Every channel created by one call is handed that same list instance. A change made
 * through one channel's AvailableFunctionTypes is therefore seen by all channels from that call.
 */
using System.Collections.Generic;
using static Plugin.Clocks.ClockFunctions;

namespace Plugin.Clocks
{
	/// <summary>
	/// Stateless: each call builds fresh lists, so results from separate calls share nothing.
	/// </summary>
	public static class ChannelFunctionGenerator
        {
		/// <summary>
		/// Returns one entry per channel in channel order. A ChannelCount of zero or less skips the
		/// loop and returns an empty list.
		/// </summary>
		public  static List<ClockChannelFunctions> GenerateSC88ClockChannelFunctions(int ChannelCount)
	    {
		List<ClockChannelFunctions> ClockBrand_Functions = new List<ClockChannelFunctions>();
		List<ChannelFunctionTypes> ChannelFunctionTypes=new List<ChannelFunctionTypes>();
		// The Standard type for the SC88 offers 12 switching functions and the switching types
		// STANDARD, ZUSATZ and PERMANENT.
		ChannelFunctionTypes.Add(GenerateAClockChannelFunctionType(Available_Functions.en_Standard, new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                            en_Available_Schaltfunktionen.EIN_AUS,
                            en_Available_Schaltfunktionen.IMPULS,
                            en_Available_Schaltfunktionen.ZYKLUS1,
                            en_Available_Schaltfunktionen.ZYKLUS2,
                            en_Available_Schaltfunktionen.ZYKLUS3,
                            en_Available_Schaltfunktionen.ZYKLUS4,
                            en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS2,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS3,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS4,
                            en_Available_Schaltfunktionen.ZUFALL,

                        }, new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                            en_Available_Schalttypen.STANDARD,
                            en_Available_Schalttypen.ZUSATZ,
                            en_Available_Schalttypen.PERMANENT
                        }));
		// The Astro type offers only the two astro and night on/off functions, under the STANDARD
		// switching type alone.
		ChannelFunctionTypes.Add(GenerateAClockChannelFunctionType(Available_Functions.en_Astro, new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                            en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            en_Available_Schaltfunktionen.NACHT_EIN_AUS
                        }, new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                            en_Available_Schalttypen.STANDARD
                        }));
		// k is 1-based so that it can be matched directly against the channel cases below.
		for (int k = 1; k <= ChannelCount; k++)
		    {
		        // These defaults are what a channel keeps when k is above 4, since no case matches
		        // then. Channel 5 therefore comes out as en_Channel_A with en_Standard.
		        var _Channel=Channels.en_Channel_A;
		        var _Function=Available_Functions.en_Standard;
		        // Maps k 1 to 4 onto channels A to D, and every channel starts on the Standard
		        // function. For example, ChannelCount 2 yields A/en_Standard followed by
		        // B/en_Standard.
		        switch (k)
		        {
			       case 1:
			          _Channel = Channels.en_Channel_A;
			          _Function = Available_Functions.en_Standard;
			          break;
			       case 2:
			          _Channel = Channels.en_Channel_B;
			          _Function = Available_Functions.en_Standard;
			          break;
			       case 3:
			          _Channel = Channels.en_Channel_C;
			          _Function = Available_Functions.en_Standard;
			          break;
			       case 4:
			          _Channel = Channels.en_Channel_D;
			          _Function = Available_Functions.en_Standard;
			          break;

		        }
		        // The function-type list is passed by reference, not copied per channel.
		        ClockBrand_Functions.Add(GenerateAClockChannelFunction(_Channel, _Function, ChannelFunctionTypes));
		    }
		return ClockBrand_Functions;
	    }
	
		

	/// <summary>
	/// Same layout and channel mapping as the SC88 generator. The Standard type additionally allows
	/// AKTIVIEREUNG as a switching function and SONDERPORGRAMM as a switching type.
	/// </summary>
	public static List<ClockChannelFunctions> GenerateSC98ClockChannelFunctions(int ChannelCount)
        {
            List<ClockChannelFunctions> ClockBrand_Functions = new List<ClockChannelFunctions>();
            List<ChannelFunctionTypes> ChannelFunctionTypes = new List<ChannelFunctionTypes>();
            // 13 switching functions and four switching types. The Astro entry below is the same
            // as on the SC88.
            ChannelFunctionTypes.Add(GenerateAClockChannelFunctionType(Available_Functions.en_Standard, new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                            en_Available_Schaltfunktionen.EIN_AUS,
                            en_Available_Schaltfunktionen.IMPULS,
                            en_Available_Schaltfunktionen.ZYKLUS1,
                            en_Available_Schaltfunktionen.ZYKLUS2,
                            en_Available_Schaltfunktionen.ZYKLUS3,
                            en_Available_Schaltfunktionen.ZYKLUS4,
                            en_Available_Schaltfunktionen.ZUSATZ_IMPULS,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS1,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS2,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS3,
                            en_Available_Schaltfunktionen.ZUSATZ_ZYKLUS4,
                            en_Available_Schaltfunktionen.ZUFALL,
                            en_Available_Schaltfunktionen.AKTIVIEREUNG

                        }, new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                            en_Available_Schalttypen.STANDARD,
                            en_Available_Schalttypen.ZUSATZ,
                            en_Available_Schalttypen.PERMANENT,
                            en_Available_Schalttypen.SONDERPORGRAMM
                        }));
            ChannelFunctionTypes.Add(GenerateAClockChannelFunctionType(Available_Functions.en_Astro, new List<ClockFunctions.en_Available_Schaltfunktionen>() {
                            en_Available_Schaltfunktionen.ASTRO_EIN_AUS,
                            en_Available_Schaltfunktionen.NACHT_EIN_AUS
                        }, new List<ClockFunctions.en_Available_Schalttypen>()
                        {
                            en_Available_Schalttypen.STANDARD
                        }));
	    // Channels above 4 behave as in the SC88 generator and keep the A/en_Standard defaults.
	    for (int k = 1; k <= ChannelCount; k++)
		    {
			    var _Channel=Channels.en_Channel_A;
			    var _Function=Available_Functions.en_Standard;
			    switch (k)
			    {
			         case 1:
				        _Channel = Channels.en_Channel_A;
				        _Function = Available_Functions.en_Standard;
				        break;
			         case 2:
				        _Channel = Channels.en_Channel_B;
				        _Function = Available_Functions.en_Standard;
				        break;
			         case 3:
				        _Channel = Channels.en_Channel_C;
				        _Function = Available_Functions.en_Standard;
				        break;
			         case 4:
				        _Channel = Channels.en_Channel_D;
				        _Function = Available_Functions.en_Standard;
				        break;
			    }
			    // All channels of this result point at the one ChannelFunctionTypes list built
			    // above.
			    ClockBrand_Functions.Add(GenerateAClockChannelFunction(_Channel, _Function, ChannelFunctionTypes));
		    }
		return ClockBrand_Functions;
		}

		/// <summary>
		/// Fills a new ClockChannelFunctions from its three arguments and does no checking.
		/// </summary>
		private static ClockChannelFunctions GenerateAClockChannelFunction(Channels channel, Available_Functions CurrentFunction, List<ChannelFunctionTypes> ChannelFunctionTypes)
	    {

		var ClockChannelFunction=new ClockChannelFunctions();
		ClockChannelFunction.Channel = channel;
		ClockChannelFunction.CurrentFunction = CurrentFunction;
		// Replaces the empty list the property starts with by the caller's list, so the object
		// keeps no list of its own.
		ClockChannelFunction.AvailableFunctionTypes = ChannelFunctionTypes;
		return ClockChannelFunction;

	    }

		/// <summary>
		/// Builds one function-type entry from a kind and its two allowed lists.
		/// </summary>
		private static ChannelFunctionTypes GenerateAClockChannelFunctionType(Available_Functions FunctionType, List<en_Available_Schaltfunktionen> Schaltfunktionen, List<en_Available_Schalttypen> Schalttypen)
	    {
		var channelFunctionTypes=new ChannelFunctionTypes();
		channelFunctionTypes.AvailableFunction = FunctionType;
		// Both lists are stored as given, so later edits to them by the caller show up in this
		// entry.
		channelFunctionTypes.Schaltfunktionen = Schaltfunktionen;
		channelFunctionTypes.Schalttypen = Schalttypen;
		return channelFunctionTypes;

	    }
	

	}
}
