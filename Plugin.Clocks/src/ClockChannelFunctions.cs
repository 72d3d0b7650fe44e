/*
 * Plain data holders: each channel carries its current function and the function types it may
 * switch to, and each type lists its allowed switching functions and switching types.
 */
using System.Collections.Generic;


namespace Plugin.Clocks
{
    public class ClockChannelFunctions
    {
	public Channels Channel { get; set; }
	public Available_Functions CurrentFunction { get; set; }
        /// <summary>
        /// Starts as an empty list unless a caller assigns another list.
        /// </summary>
        public List<ChannelFunctionTypes> AvailableFunctionTypes { get; set; } = new List<ChannelFunctionTypes>();
    }

   
    public class ChannelFunctionTypes
        {
	    public Available_Functions AvailableFunction { get; set; }
	    public List<ClockFunctions.en_Available_Schaltfunktionen> Schaltfunktionen = new List<ClockFunctions.en_Available_Schaltfunktionen>();
            public List<ClockFunctions.en_Available_Schalttypen> Schalttypen = new List<ClockFunctions.en_Available_Schalttypen>();
   	}
	
   
}
