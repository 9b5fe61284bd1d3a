/*
 * Two static classes hold keyword strings as static readonly fields. Most values are the first
 * four letters of the field name in upper case (TRANSPORT is "TRAN", STOICHIOMETRY is "STOI"), and
 * names of four letters or fewer are kept whole (VLE, SRK, NAME).
 */
namespace Common
{
    /// <summary>
    /// static readonly rather than const, so callers read the value at run time instead of copying
    /// it into their own compiled code.
    /// </summary>
    public static class CThermo
    {
        public static readonly string SET = "SET";

        /// <summary>
        /// L1KEY and L2KEY cut their names to the same four-letter form, "L1KE" and "L2KE".
        /// </summary>
        public static readonly string L1KEY = "L1KE";

        public static readonly string L2KEY = "L2KE";

        public static readonly string SLLE = "SLLE";

        public static readonly string VLE = "VLE";

        public static readonly string LLE = "LLE";

        public static readonly string VLLE = "VLLE";

        public static readonly string RVPMETHOD = "RVPM";

        public static readonly string TVPMETHOD = "TVPM";

        public static readonly string TRANSPORT = "TRAN";

        public static readonly string FLPO = "FLPO";

        public static readonly string METHOD = "METH";

        public static readonly string WATER = "WATE";

        public static readonly string KVALUE = "KVAL";

        public static readonly string DIFFUSIVITY = "DIFF";

        public static readonly string DECANT = "DECA";

        public static readonly string SOLUBILITY = "SOLU";

        public static readonly string PROPERTY = "PROP";

        public static readonly string KDATA = "KDAT";

        public static readonly string BWRS = "BWRS";

        public static readonly string HEXA = "HEXA";

        public static readonly string LKP = "LKP";

        public static readonly string HOCV = "HOCV";

        public static readonly string TVIRIAL = "TVIR";

        public static readonly string IDIMER = "IDIM";

        /// <summary>
        /// RK1 and RK2 keep their digits; only names longer than four characters are cut.
        /// </summary>
        public static readonly string RK1 = "RK1";

        public static readonly string RK2 = "RK2";

        public static readonly string SRK = "SRK";

        public static readonly string SRKKD = "SRKK";

        public static readonly string SRKP = "SRKP";

        public static readonly string PRP = "PRP";

        public static readonly string SRKM = "SRKM";

        public static readonly string PRM = "PRM";

        public static readonly string SRKH = "SRKH";

        public static readonly string PRH = "PRH";

        public static readonly string SRKS = "SRKS";

        public static readonly string NRTL = "NRTL";

        public static readonly string UNIQUAC = "UNIQ";

        public static readonly string WILSON = "WILS";

        public static readonly string VANLAAR = "VANL";

        public static readonly string MARGULES = "MARG";

        public static readonly string FLORY = "FLOR";

        public static readonly string AZEOTROPE = "AZEO";

        public static readonly string INFINITE = "INFI";

        /// <summary>
        /// SYSTEM and KVALUE each come in two forms: the four-letter SYST and KVAL here, and the
        /// full words in SYSTEM_key and KVALUE_key below.
        /// </summary>
        public static readonly string SYSTEM = "SYST";

        public static readonly string DEFAULT = "DEFA";

        public static readonly string ENTHALPY = "ENTH";

        public static readonly string DENSITY = "DENS";

        public static readonly string VISCOSITY = "VISC";

        public static readonly string SYSTEM_key = "SYSTEM";

        public static readonly string KVALUE_key = "KVALUE";

        public static readonly string PHI = "PHI";

        public static readonly string HENRY = "HENR";

        public static readonly string ENTROPY = "ENTR";

        public static readonly string CONDUCTIVITY = "COND";

        public static readonly string SURFACE = "SURF";
    }

    /// <summary>
    /// Keyword strings in the same style as CThermo. DEFAULT holds "DEFA" in both classes, so
    /// either field yields the same text.
    /// </summary>
    public static class CReactionData
    {
        public static readonly string ID = "ID";

        public static readonly string NAME = "NAME";

        public static readonly string STOICHIOMETRY = "STOI";

        public static readonly string HORX = "HORX";

        public static readonly string HEAT = "HEAT";

        public static readonly string REFTEMP = "REFT";

        public static readonly string REFCOMP = "REFC";

        public static readonly string REFPHASE = "REFP";

        public static readonly string KINETIC = "KINE";

        public static readonly string PEXP = "PEXP";

        public static readonly string ACTIVATION = "ACTI";

        public static readonly string TEXPONENT = "TEXP";

        public static readonly string KPHASE = "KPHA";

        public static readonly string DEFAULT = "DEFA";

        /// <summary>
        /// "COMP" is the same text that DEFINE matches in COMP= component definitions, though that
        /// code writes its own literal.
        /// </summary>
        public static readonly string COMPONENT = "COMP";

        public static readonly string KBASIS = "KBAS";

        public static readonly string VAPOR = "VAPO";

        public static readonly string LIQUID = "LIQU";

        public static readonly string KORDER = "KORD";

        public static readonly string EQUILIBRIUM = "EQUI";

        /// <summary>
        /// Keeps five letters, unlike the four-letter cut of KPHASE ("KPHA") and EBASIS ("EBAS").
        /// </summary>
        public static readonly string EPHASE = "EPHAS";

        public static readonly string EBASIS = "EBAS";

        public static readonly string EEXPONENT = "EEXP";
    }
}
