/*
 * Describes one menu entry: an Id, a title, a group name and the page type chosen from the Id. The
 * constructor maps each PageEnum value that has a case to a page type, and any other Id falls back
 * to MDPageDetail.
 */
using System;

namespace Save_n_carry.Views.MasterDetailPages
{
	public class MDPageMenuItem
    {
        public MDPageMenuItem(int Id,string Title, string Group)
        {
            // The switch is on the int Id, so each case casts an enum member; for example, Id 14
            // selects MasterDetailProjectRCDetail.
            switch(Id)
            {
                case (int)PageEnum.StandardProjectPage:
                    TargetType = typeof(MasterDetailProjectDetail);
                    break;
                case (int)PageEnum.ShutterProjectPage:
                    TargetType = typeof(MasterDetailProjectRCDetail);
                    break;
                case (int)PageEnum.ClimatePorjectPage:
                    TargetType = typeof(MasterDetailClimateProjectView);
                    break;
                case (int)PageEnum.NewsPage:
                    TargetType = typeof(MasterDetailNewsPage);
                    break;
                case (int)PageEnum.ImpressumPage:
                    TargetType = typeof(MasterDetailImpressumPage);
                    break;
                case (int)PageEnum.DataProtectionPage:
                    TargetType = typeof(MasterDetailDatenschutzPage);
                    break;
                case (int)PageEnum.HelpPage:
                    TargetType = typeof(MasterDetailHelpPage);
                    break;
                case (int)PageEnum.BTRemotePage:
                    TargetType = typeof(BT_RemotePage);
                    break;
                // Reached by Default, DeletePage, RemotePage, SettingsPage, DeleteProject,
                // ShareProject, CreatePDFFromProject and any number outside the enum.
                default:
                    TargetType = typeof(MDPageDetail);
                    break;
            }
            this.Id = Id;
            this.Title = Title;
            this.Group = Group;
        }
        public int Id { get; set; }
        public string Group { get; set; }
        public string Title { get; set; }

        public Type TargetType { get; set; }

        /// <summary>
        /// Values are explicit and have gaps (2, 3, 15 and 16 are unused), so Ids passed in must
        /// match these numbers exactly.
        /// </summary>
        public enum PageEnum
        {
            Default = 0,
            StandardProjectPage = 1,
            HelpPage = 4,
            DeletePage = 5,
            NewsPage = 6,
            RemotePage = 7,
            SettingsPage = 8,
            ImpressumPage = 9,
            DeleteProject = 10,
            ShareProject = 11,
            CreatePDFFromProject = 12,
            DataProtectionPage = 13,
            ShutterProjectPage=14,
            BTRemotePage=17,
            ClimatePorjectPage=18,
        }
    }
}
