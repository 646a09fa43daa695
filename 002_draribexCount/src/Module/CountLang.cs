/*
 * Loads one site's per-language visit counts for a single day and renders them as XML with a total
 * row and per-language shares. loadDate must run first: it joins the counts to language names,
 * binds the wid parameter and refreshes the base record set. getDateXML then walks that set twice
 * with firstRecord and nextRecord, reading the current row through Unit. The first pass sums PV,
 * UV and IP, and the second writes one data element per language with each value's share of those
 * sums.
 */
using System;
using System.Text;
using draribex.Public.PFW;

namespace draribex.Count.Module
{
	/// <summary>
	/// CountLang
	/// </summary>
	public class CountLang:FullControl
	{
		public CountLang():base()
		{
			base.PKey = "wid+countDate+yearCount+IP+monthCount+dayCount+lang";
			base.TableName = "draribex_Count_Lang";
			base.singleData = this.newObject();
			base.haveCacheObject = false;
		}

		public void loadDate(DateTime nDealDate,string nwid)
		{
			base.close();
			// The join to draribex_WebBrowser_Lang leaves out any count row whose lang has no
			// matching pk, so those rows appear in neither the totals nor the list.
			base.SQLText = "select a.wid,"+//查询基本字段,便于以后组合排序时方便
				"a.countDate,a.yearCount,a.monthCount,a.dayCount,"+
				"a.lang,a.PV,a.UV,a.IP,b.comment from "+
				base.TableName+" a ,draribex_WebBrowser_Lang b "+
				" where a.lang=b.pk and countDate=#@D"+nDealDate.ToString("d")+
				"#@D and wid=@wid "+
				"ORDER BY PV DESC, UV DESC, IP DESC";
			base.initCommand();
			base.addParameter(nwid,"@wid");
			base.refresh();
		}

		/// <summary>
		/// 单数据集
		/// </summary>
		public CountLangUnit Unit
		{
			get{return (CountLangUnit)this.singleData;}
		}

		protected override UnitClass newObject()
		{
			return new CountLangUnit();
		}


		/// <summary>
		/// 生成当天各语言访问统计的XML数据
		/// </summary>
		/// <returns></returns>
		public string getDateXML()
		{
			StringBuilder retXML = new StringBuilder();
			retXML.Append("<CountLang>");
			int nAllPV = 0;//总PV
			int nAllUV = 0;//总UV
			int nAllIP = 0;//总IP
			//查询总PV数
			this.firstRecord();
			if(!this.isEmpty())
			{
				for(int i=0;i<=this.count()-1;i++)
				{
					nAllPV = nAllPV + this.Unit.PV;
					nAllUV = nAllUV + this.Unit.UV;
					nAllIP = nAllIP + this.Unit.IP;
					this.nextRecord();
				}
			}
			// The total row comes before any language row and has fixed 100% shares. It is written
			// even when the set is empty, in which case all three sums are 0.
			retXML.Append("<data field='合计' PV='"+nAllPV+"' PVper='100%' UV='"+nAllUV+"' UVper='100%' IP='"+nAllIP+"' IPper='100%'/>");
			
			// This rewinds the cursor that the summing pass left at the end, so the second pass
			// sees every row again.
			this.firstRecord();
			if(!this.isEmpty())
			{
				for(int i=0;i<=this.count()-1;i++)
				{
					retXML.Append("<data field='"+this.Unit.comment+"' ");
					retXML.Append(" PV='"+this.Unit.PV.ToString()+"' ");
					// Example: a PV of 30 out of a total of 120 gives 30*100/120 = 25, written as
					// '25.00%'. A zero total writes '0%' instead of dividing. UV and IP below
					// follow the same rule.
					if(nAllPV!=0)
						retXML.Append(" PVper='"+((double)this.Unit.PV*100/nAllPV).ToString("0.00")+"%'");
					else
						retXML.Append(" PVper='0%' ");
					retXML.Append(" UV='"+this.Unit.UV.ToString()+"' ");
					if(nAllUV!=0)
						retXML.Append(" UVper='"+((double)this.Unit.UV*100/nAllUV).ToString("0.00")+"%'");
					else
						retXML.Append(" UVper='0%' ");
					retXML.Append(" IP='"+this.Unit.IP.ToString()+"' ");
					if(nAllIP!=0)
						retXML.Append(" IPper='"+((double)this.Unit.IP*100/nAllIP).ToString("0.00")+"%'");
					else
						retXML.Append(" IPper='0%' ");
					retXML.Append("/>");
					this.nextRecord();
				}
			}
			retXML.Append("</CountLang>");
			return retXML.ToString();
		}
	}
}
