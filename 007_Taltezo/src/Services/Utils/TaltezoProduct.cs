namespace Taltezo.Services.Utils
{
	/// <summary>
	/// any new 'real' product must have a constant in this list!
	/// all constants must be there for backwards compatibility with
	/// applications handling say error logs (DPS++).
	/// </summary>
	public enum TaltezoProduct
	{
		/// <summary>
		/// Values may appear in stored logs, so never remove or renumber a member. Add new products
		/// at the end.
		/// </summary>
		Unknown	= 0,

		//
		// DPS yesno...
		//
		DPS			=	1,
		DPS110		=	2,
		DPS112		=	3,
		DPS122		=	4,
		DPS132		=	5,
		DPS200_gg24	=	6,
		DPS200		=	7,
		DPS232		=	8,
		DPS4D		=	9,
		DPS5D		=	10,
		DPS232R		=	11,

        //
        // MRU's
        //
        HMS100          =   12,
        /// <summary>
        /// Numbering continues from the DPS entries without gaps.
        /// </summary>
        HMS200          =   13,
        VMM200          =   14,

        //
        // SEAPATH's
        //
        Seapath         =   15,
        Seapath130      =   16,
        Seapath131      =   17,
        Seapath300		=	18,
        Seapath301		=	19,
        Seapath310		=	20,
        Seapath311		=	21,
        Seapath320		=	22,
        Seapath321		=	23,
        Seapath330		=	24,
        Seapath331		=	25,
        Seapath340		=	26,
        Seapath341		=	27,    

        //
        // APPLICATIONS
        //
        Seadiff         =   28,
        /// <summary>
        /// Application entries start at 28.
        /// </summary>
        SIMOPS          =   29,
        MRC             =   30,
        Radius          =   31,
        FusionMRU       =   32,
        SR_R_Plus       =   33,
        SEAPATH_HMR     =   34,
        PipelineInspectionTool = 35,
        DPControlPerformanceMonitor = 36,
    }

}
