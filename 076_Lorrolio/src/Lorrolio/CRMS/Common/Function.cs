using System;

namespace Lorrolio.CRMS.Common
{
	/// <summary>
	/// Values are five-digit codes whose leading digit groups related modules; keep each code
	/// unique, since two members sharing a value become indistinguishable.
	/// </summary>
	public enum Function:Int32
	{
		KHZL=10010,
		LXRGL=10020,
        FPKHZY=90050,
		ZYFP=10030,
		KHHB=10040,
		KYZX=20010,
		KYTS=20020,
		FWCL=20030,
		KHHF=20040,
		DCWJ=20050,
		FWALFX=20060,
		FPFWCL=20070,
		KHGT=20080,
		XSMB=30010,
		XSJH=30020,
		GZJC=30030,
		KHXQ=30040,
		KHQ = 40010,
		SCFG = 40020,
		CPTG = 40030,
		SCTG = 40040,
		JZDSFX = 40050,
		CPGL = 40060,
		DCWJGL = 40070,
		CPFX = 40080,
		KHFX = 40090,
		KHYY=50010,
		BJD=50020,
		XSHT=50030,
		DD=50040,
		XSFY=50050,
		XSFX=50070,
        XJKH=90020,
        CKQBZl = 90010,
		GG=60010,
		TX=60020,
		RWGL=60030,
		RCBW=60040,
		HYGL = 70010,
		ZDYSZ = 70020,
		QXGL=70030,
		XTCS=70040,
		XTZD=70050,
		SJZHGL=70060,
        GSZIWH = 70070,
        FPXSJH = 90030,
        ZP = 90040,
	}
}
