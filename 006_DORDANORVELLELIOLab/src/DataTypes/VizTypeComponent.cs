/*
 * Represents a component node in the visualization data tree and carries ComponentTag from
 * construction. The static CreateComponent factory matches a type ID string against the constants
 * declared here and returns the specialised subclass for it, or a plain VizTypeComponent when
 * nothing matches. The comment text is computed by VizTypeComponentCommentParser on every read,
 * and RefreshedComment pushes it to subscribers of ChangedComponentComment.
 * CompleteDataInitalization calls SetComponentTags. On its first run, SetComponentTags marks every
 * child of the dynamic parts node as displayable, then tags the parts node itself so that later
 * calls skip that work.
 */
using System;
using System.Resources;
using Dordanor.Diagnostics;
using Dordanor.Net.Utilities;
#pragma warning disable 1591

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeComponent : VizTypeNode
    {
        /// <summary>
        /// Raised only from RefreshedComment, with the freshly computed comment text as the
        /// argument.
        /// </summary>
        public event EventHandler<string> ChangedComponentComment;
        private void FireChangedComponentComment(string args)
        {
            // An event with no subscribers is null, so this check makes raising it a no-op in that
            // case.
            if (ChangedComponentComment != null)
            {
                ChangedComponentComment(this, args);
            }
        }

        /// <summary>
        /// Serves two purposes: it is the last path segment of PartsNodeName, and it is the tag on
        /// the parts node that records that SetComponentTags has already run.
        /// </summary>
        private const string PartsNameConst = "Parts";
        /// <summary>
        /// Both prefixes end in a backslash, so a child name can be appended directly;
        /// PartsNodeName, for example, yields "Dynamic node\Parts".
        /// </summary>
        public const string StaticNodeName = @"Static node\";
        public const string DynamicNodeName = @"Dynamic node\";
        /// <summary>
        /// CreateComponent matches these IDs with a C# string switch, which compares exactly and is
        /// case sensitive.
        /// </summary>
        public const string VELLELIO_CompID_ACPHE = "ACPHE";
        public const string VELLELIO_CompID_AirFlap = "AIRFLAP";
        public const string VELLELIO_CompID_AreaResistance = "FW";
        public const string VELLELIO_CompID_Evaporator = "VD";
        public const string VELLELIO_CompID_Condenser = "KK";
        public const string VELLELIO_CompID_CCFC = "CCFC";
        public const string VELLELIO_CompID_WaterCooler = "WK";
        public const string VELLELIO_CompID_ChargeAirCooler = "LLK";
        public const string VELLELIO_CompID_OilCooler = "OELK";
        public const string VELLELIO_CompID_MechanicalFan = "ML";
        public const string VELLELIO_CompID_Cabin = "KA";
        public const string VELLELIO_CompID_BatteryModule = "BATTM";
        public const string VELLELIO_CompID_Battery = "BATT";
        public const string VELLELIO_CompID_ElectricalFan = "EL";
        public const string VELLELIO_CompID_AirNet = "AIRNET";
        public const string VELLELIO_CompID_HeatingExchanger = "HW";
        public const string CompID_ExcelWorksheet = "EXCEL";
        /// <summary>
        /// This one is protected, unlike the others, but the factory below still maps it to the
        /// pump subclass.
        /// </summary>
        protected const string VELLELIO_CompID_Pump = "F_PUMPE";

        /// <summary>
        /// The componentId goes to the base node constructor. Registering ComponentTag here means
        /// every instance carries it, including every subclass the factory creates.
        /// </summary>
        public VizTypeComponent(string typeId, string componentId)
            : base(componentId)
        {
            TypeID = typeId;
            RegisterTag(ComponentTag);
        }

        /// <summary>
        /// Rebuilt on each read from the two constants and never stored.
        /// </summary>
        public string PartsNodeName
        {
            get
            {
                return $"{VizTypeComponent.DynamicNodeName}{PartsNameConst}";
            }
        }

        /// <summary>
        /// Not cached, so each read runs the parser again and reflects the node's current data.
        /// </summary>
        public override string ComponentComment
        {
            get
            {
                return VizTypeComponentCommentParser.GetCommentOfComponent(this);
            }
        }

        public override string ComponentId
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// The result is exactly the parser's verdict for this component against the source.
        /// </summary>
        public bool ComponentCommentMatches(VizTypeComponent source)
        {
            if (!VizTypeComponentCommentParser.MatchComponentComments(this, source))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recomputes the comment through ComponentComment and raises the event with it; if nobody
        /// has subscribed, nothing happens.
        /// </summary>
        public void RefreshedComment()
        {
            FireChangedComponentComment(ComponentComment);
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public string TypeID { get; private set; }

        /// <summary>
        ///     Creates a new <see cref="VizTypeComponent"/>.
        /// </summary>
        /// <param name="typeId">ID of the component.</param>
        /// <param name="componentId">Name of the component in the sys file.</param>
        public static VizTypeComponent CreateComponent(string typeId, string componentId)
        {
            // For example, "KK" returns a VizTypeVellelioCompCondenser, while "kk" or any unlisted
            // ID falls through to the default branch.
            switch (typeId)
            {
                case VELLELIO_CompID_Pump:
                    {
                        return new VizTypeVellelioCompPump(typeId, componentId);
                    }

                case VELLELIO_CompID_MechanicalFan:
                    {
                        return new VizTypeVellelioCompMFan(typeId, componentId);
                    }

                case VELLELIO_CompID_ElectricalFan:
                    {
                        return new VizTypeVellelioCompEFan(typeId, componentId);
                    }

                case VELLELIO_CompID_OilCooler:
                    {
                        return new VizTypeVellelioCompOilCooler(typeId, componentId);
                    }

                case VELLELIO_CompID_ChargeAirCooler:
                    {
                        return new VizTypeVellelioCompOilChargeAirCooler(typeId, componentId);
                    }

                case VELLELIO_CompID_CCFC:
                    {
                        return new VizTypeVellelioCompGenericCooler(typeId, componentId);
                    }

                case VELLELIO_CompID_WaterCooler:
                    {
                        return new VizTypeVellelioCompWaterCooler(typeId, componentId);
                    }

                case VELLELIO_CompID_Cabin:
                    {
                        return new VizTypeVellelioCompCabin(typeId, componentId);
                    }

                case VELLELIO_CompID_AreaResistance:
                    {
                        return new VizTypeVellelioCompAreaResistance(typeId, componentId);
                    }

                case VELLELIO_CompID_AirFlap:
                    {
                        return new VizTypeVellelioCompAirFlap(typeId, componentId);
                    }

                case VELLELIO_CompID_Evaporator:
                    {
                        return new VizTypeVellelioCompEvaporator(typeId, componentId);
                    }

                case VELLELIO_CompID_Condenser:
                    {
                        return new VizTypeVellelioCompCondenser(typeId, componentId);
                    }

                case VELLELIO_CompID_AirNet:
                    {
                        return new VizTypeVellelioCompAirNet(typeId, componentId);
                    }

                case VELLELIO_CompID_ACPHE:
                    {
                        return new VizTypeVellelioCompAcPhe(typeId, componentId);
                    }

                case VELLELIO_CompID_HeatingExchanger:
                    {
                        return new VizTypeVellelioCompHeatingExchanger(typeId, componentId);
                    }

                case VELLELIO_CompID_Battery:
                    {
                        return new VizTypeVellelioCompBattery(typeId, componentId);
                    }

                case VELLELIO_CompID_BatteryModule:
                    {
                        return new VizTypeVellelioCompBatteryModule(typeId, componentId);
                    }
                case CompID_ExcelWorksheet:
                    {
                        return new VizTypeComponentExcelWorksheet(typeId, componentId);
                    }

                default:
                    {
                        // Also reached for a null typeId, since no case matches null.
                        return new VizTypeComponent(typeId, componentId);
                    }
            }
        }


        /// <summary>
        /// Virtual; subclasses such as the air-net component tag their own data first and then call
        /// this base version.
        /// </summary>
        public virtual void SetComponentTags()
        {
            // If the path is missing or does not resolve to a VizTypeNode, the method does
            // nothing.
            var node = GetVizTypeByPathname(PartsNodeName) as VizTypeNode;
            if (node != null)
            {
                // The parts tag acts as a done flag, so repeated initialization does not register
                // the display tag on the children again.
                if (!node.HasTag(PartsNameConst))
                {
                    //No components that use a further class for Part data tag the parts as displayable.
                    foreach (VizTypeBase vt in node.Nodes.Values)
                    {
                        vt.RegisterTag(VizTypeComponent.DisplayAsValueTag);
                    }

                    node.RegisterTag(PartsNameConst);
                }
            }
        }

        /// <summary>
        /// Subclasses that override this call the base version first so that tagging happens before
        /// their own setup.
        /// </summary>
        public virtual void CompleteDataInitalization()
        {
            SetComponentTags();
        }
    }
}
