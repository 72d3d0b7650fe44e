/*
 * Builds a bindable NodeClass from a raw node message by reading fixed byte offsets. Bytes 0 to 2
 * give the OEM id, device type and device id, bytes 3 to 8 the MAC address, and bytes 9 to 21 a
 * 13-byte UTF-8 name. NodeClass raises PropertyChanged only for ItemHighlightColor. Its other
 * properties are plain, and CreateNodeFromData fills in most of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Save_n_carry.Models.RCHelper
{
    public class NodeClass : INotifyPropertyChanged
    {
        public int OEM_ID { get; set; }
        public int Device_Type_ID { get; set; }
        public int Device_ID { get; set; }

        /// <summary>
        /// Holds the bytes in message order, index 3 first, whereas Adress holds the same bytes
        /// reversed as text.
        /// </summary>
        public List<byte> MacAdress { get; set; }
        public string Adress { get; set; }
        public string Room { get; set; }
        public NodeHelperClass.NodeEnum NodeTypeEnum { get; set; }
        public string NodeType { get; set; }
        public string Name { get; set; }
        public int NodeNr { get; set; }

        Xamarin.Forms.Color _ItemHighlightColor = Xamarin.Forms.Color.Transparent;
        public Xamarin.Forms.Color ItemHighlightColor
        {
            get { return _ItemHighlightColor; }
            set { _ItemHighlightColor = value; OnPropertyChanged("ItemHighlightColor"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class NodeHelperClass
    {
        public enum NodeEnum
        {
            Lichtsensor,
            Temperatursensor
        }

        /// <summary>
        /// Message needs at least 22 bytes, because a shorter list makes ElementAt throw
        /// ArgumentOutOfRangeException. Room and ItemHighlightColor keep their defaults.
        /// </summary>
        public static NodeClass CreateNodeFromData(List<byte> Message, int NodeNr)
        {
            NodeClass node = new NodeClass();
            List<byte> LocalMacAdress = new List<byte>();
            LocalMacAdress.Add(Message.ElementAt(3));
            LocalMacAdress.Add(Message.ElementAt(4));
            LocalMacAdress.Add(Message.ElementAt(5));
            LocalMacAdress.Add(Message.ElementAt(6));
            LocalMacAdress.Add(Message.ElementAt(7));
            LocalMacAdress.Add(Message.ElementAt(8));
            
            // Written from byte 8 down to byte 3 as two-digit lowercase hex. For example, bytes 3
            // to 8 of 01 02 03 04 05 0A give 0a:05:04:03:02:01.
            var LocalMacAdressString = Message.ElementAt(8).ToString("x2") + ":" + Message.ElementAt(7).ToString("x2") + ":" + Message.ElementAt(6).ToString("x2")
                + ":" + Message.ElementAt(5).ToString("x2") + ":" + Message.ElementAt(4).ToString("x2") + ":" + Message.ElementAt(3).ToString("x2");

            int OEMID = (int)Message.ElementAt(0);
            int Type = (int)Message.ElementAt(1);
            int DeviceID = (int)Message.ElementAt(2);

            // Only OEM id 0 with type 5 sets a type name. Any other pair leaves NodeType null
            // while the enum still reads Lichtsensor.
            NodeHelperClass.NodeEnum LocalNodeTypeEnum = NodeHelperClass.NodeEnum.Lichtsensor;
            string LocalType = null;
            if (OEMID == 0 && Type == 5)
            {
                LocalNodeTypeEnum = NodeHelperClass.NodeEnum.Lichtsensor;
                LocalType = "Lichtsensor";
            }

            string Name = null;
            int StringLength = 13;
            List<byte> LocalName = new List<byte>();
            // Copies indexes 9 to 21 and nothing trims the result. Padding bytes such as zeros end
            // up as characters in Name, and invalid UTF-8 becomes replacement characters.
            for (int i=9;i<9+StringLength;i++)
            {
                LocalName.Add(Message.ElementAt(i));
            }
            Name = Encoding.UTF8.GetString(LocalName.ToArray());

            node.NodeType = LocalType;
            node.Adress = LocalMacAdressString;
            node.Device_ID = DeviceID;
            node.NodeTypeEnum = LocalNodeTypeEnum;
            node.Name = Name;
            node.NodeNr = NodeNr;
            node.MacAdress = LocalMacAdress;
            node.OEM_ID = OEMID;
            node.Device_Type_ID = Type;
            node.Device_ID = DeviceID;
            return node;
        }
    }

    

}
