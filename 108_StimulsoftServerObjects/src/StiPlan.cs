/*
 * Defines a fixed catalogue of licensing plans as a class hierarchy. Each plan exposes its
 * identifier, display name, BI flag, feature switches and user and workspace caps through
 * read-only properties. Every nested plan other than BITrial inherits from BITrial, which inherits
 * from the abstract StiPlan. A property a plan does not override therefore comes from its nearest
 * ancestor. The BI chain (BISingle to BIWorldWide) and the report chain (Team5 to WorldWide) each
 * raise limits step by step, overriding only what changes. No state is held, and every getter
 * returns a constant.
 */
using System;
using System.Reflection.Emit;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Server.Objects
{
    #region StiServerFeatures

    /// <summary>
    /// Serves only as a container for the nested plan classes and declares no members of its own,
    /// so callers reach a plan as StiServerPlans.Name.
    /// </summary>
    public class StiServerPlans
    {
        #region BI

        /// <summary>
        /// BI: Single. 1 Creator
        /// </summary>
        public class BISingle : BITrial
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.BISingle; }
            }
            public override string Name
            {
                get
                {
                    return "Single (1 creator)";
                }
            }
            /// <summary>
            /// This repeats BITrial's value of 1, so BITeam's cap of 4 is the first real increase
            /// along the BI chain.
            /// </summary>
            public override int? MaxUsers
            {
                get { return 1; }
            }
            /// <summary>
            /// This repeats BITrial's value of 1, and BITeam inherits it unchanged, so a Team plan
            /// still allows one workspace.
            /// </summary>
            public override int? MaxWorkspaces
            {
                get { return 1; }
            }
            #endregion
        }

        /// <summary>
        /// BI: Team. 1-4 Creators
        /// </summary>
        public class BITeam : BISingle
        {
            #region Properties
            /// <summary>
            /// BITeam overrides only Ident, Name and MaxUsers. AllowSchedulers stays true and
            /// MaxWorkspaces stays 1, both through BISingle from BITrial.
            /// </summary>
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.BITeam; }
            }
            public override string Name
            {
                get
                {
                    return "Team (4 creators)";
                }
            }
            public override int? MaxUsers
            {
                get { return 4; }
            }
            #endregion
        }

        /// <summary>
        /// BI: Site. Unlimited Creators
        /// </summary>
        public class BISite : BITeam
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.BISite; }
            }
            public override string Name
            {
                get
                {
                    return "Site (unlim creators, single site usages)";
                }
            }
            /// <summary>
            /// A null cap is what the summaries above call unlimited creators, and it replaces the
            /// 4 inherited from BITeam.
            /// </summary>
            public override int? MaxUsers
            {
                get { return null; }
            }
            public override bool AllowWhiteLabel
            {
                get { return true; }
            }
            /// <summary>
            /// This is the first BI plan to lift the workspace cap; BIWorldWide inherits this null
            /// and does not override it.
            /// </summary>
            public override int? MaxWorkspaces
            {
                get { return null; }
            }
            #endregion
        }

        /// <summary>
        /// BI: WorldWide. Unlimited Creators
        /// </summary>
        public class BIWorldWide : BISite
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.BIWorldWide; }
            }
            public override string Name
            {
                get
                {
                    return "World Wide (unlim creators)";
                }
            }
            public override int? MaxUsers
            {
                get { return null; }
            }
            /// <summary>
            /// This repeats the value from BISite, so BIWorldWide differs from BISite only in
            /// Ident, Name and an identical MaxUsers.
            /// </summary>
            public override bool AllowWhiteLabel
            {
                get { return true; }
            }
            #endregion
        }
        #endregion

        #region Reports.Server
        /// <summary>
        /// Reports: Team. Up to 5 users
        /// </summary>
        public class Team5 : BITrial
        {
            #region Properties
            /// <summary>
            /// The report plans also start from BITrial, so they inherit AllowSchedulers true and
            /// MaxWorkspaces 1. Any change to BITrial affects this chain as well.
            /// </summary>
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Team5; }
            }
            public override string Name
            {
                get
                {
                    return "Team (5 users)";
                }
            }
            /// <summary>
            /// Switches off the BI flag inherited from BITrial. Team10 through WorldWide inherit
            /// false from here, and none of them sets it back.
            /// </summary>
            public override bool IsBI
            {
                get { return false; }
            }

            /// <summary>
            /// Each Team step overrides only this cap and its Ident and Name, giving 5, 10, 25 and
            /// 50 users.
            /// </summary>
            public override int? MaxUsers
            {
                get { return 5; }
            }
            #endregion
        }

        /// <summary>
        /// Reports: Team. Up to 10 users
        /// </summary>
        public class Team10 : Team5
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Team10; }
            }
            public override string Name
            {
                get
                {
                    return "Team (10 users)";
                }
            }
            public override int? MaxUsers
            {
                get { return 10; }
            }
            #endregion
        }

        /// <summary>
        /// Reports: Team. Up to 25 users
        /// </summary>
        public class Team25 : Team10
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Team25; }
            }
            public override string Name
            {
                get
                {
                    return "Team (25 users)";
                }
            }
            public override int? MaxUsers
            {
                get { return 25; }
            }
            #endregion
        }

        /// <summary>
        /// Reports: Team. Up to 50 users
        /// </summary>
        public class Team50 : Team25
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Team50; }
            }
            public override string Name
            {
                get
                {
                    return "Team (50 users)";
                }
            }
            public override int? MaxUsers
            {
                get { return 50; }
            }
            #endregion
        }

        /// <summary>
        /// Reports: Business. Unlimited users
        /// </summary>
        public class Business : Team50
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Business; }
            }
            public override string Name
            {
                get
                {
                    return "Business";
                }
            }
            /// <summary>
            /// Null lifts the user cap, but MaxWorkspaces is still the 1 inherited from BITrial and
            /// AllowWhiteLabel is still the StiPlan default of false.
            /// </summary>
            public override int? MaxUsers
            {
                get { return null; }
            }
            #endregion
        }

        /// <summary>
        /// Reports: Enterprise. Unlimited users
        /// </summary>
        public class Enterprise : Business
        {
            #region Properties
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.Enterprise; }
            }
            public override string Name
            {
                get
                {
                    return "Enterprise";
                }
            }
            /// <summary>
            /// Enterprise is the first report plan to enable white labelling, and WorldWide
            /// inherits it.
            /// </summary>
            public override bool AllowWhiteLabel
            {
                get { return true; }
            }
            /// <summary>
            /// This lifts the single-workspace cap that Business and the Team plans inherit from
            /// BITrial.
            /// </summary>
            public override int? MaxWorkspaces
            {
                get { return null; }
            }
            #endregion
        }
        #endregion

        #region Reports.Online
        /// <summary>
        /// Reports: Trial.
        /// </summary>
        public class BITrial : StiPlan
        {
            #region Properties
            /// <summary>
            /// BITrial is both a plan in its own right and the shared base of the other plans. Its
            /// overrides set the defaults for every descendant that does not replace them.
            /// </summary>
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.BITrial; }
            }
            public override string Name
            {
                get
                {
                    return "Trial";
                }
            }
            public override bool IsBI
            {
                get { return true; }
            }
            /// <summary>
            /// This overrides the StiPlan default of false. No descendant overrides it, so every
            /// plan in the catalogue reports true.
            /// </summary>
            public override bool AllowSchedulers
            {
                get { return true; }
            }
            public override int? MaxUsers
            {
                get { return 1; }
            }

            /// <summary>
            /// A cap of one workspace applies to any descendant that does not override
            /// MaxWorkspaces, such as BITeam, Team5 to Team50 and Business.
            /// </summary>
            public override int? MaxWorkspaces
            {
                get { return 1; }
            }
            #endregion
        }

        #endregion

        #region Reports.WorldWide
        /// <summary>
        /// Reports: WorldWide
        /// </summary>
        public class WorldWide : Enterprise
        {
            #region Properties
            /// <summary>
            /// WorldWide overrides only Ident and Name. Every limit and flag comes from Enterprise,
            /// which in turn takes IsBI false from Team5.
            /// </summary>
            public override StiPlanIdent Ident
            {
                get { return StiPlanIdent.WorldWide; }
            }
            public override string Name
            {
                get
                {
                    return "World Wide";
                }
            }
            #endregion
        }

        #endregion
    }

    #endregion
	
    /// <summary>
    /// Base contract for a plan. The abstract members must be supplied by a subclass, while the two
    /// feature switches default to off.
    /// </summary>
    public abstract class StiPlan
    {
        #region Properties

        public abstract StiPlanIdent Ident { get; }
        public abstract string Name { get; }
        public abstract bool IsBI { get; }
        /// <summary>
        /// Only BISite, BIWorldWide, Enterprise and WorldWide return true. BISite and Enterprise
        /// override this, and the other two inherit it.
        /// </summary>
        public virtual bool AllowWhiteLabel
        {
            get
            {
                return false;
            }
        }

        public virtual bool AllowSchedulers
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Nullable so that a plan can report no user cap with null rather than a numeric limit.
        /// </summary>
        public abstract int? MaxUsers { get; }

        /// <summary>
        /// Declared nullable for the same reason as MaxUsers; BISite, Enterprise and their
        /// descendants return null.
        /// </summary>
        public abstract int? MaxWorkspaces { get; }

        #endregion
    }
}
