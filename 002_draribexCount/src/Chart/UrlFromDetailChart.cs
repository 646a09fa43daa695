/*
 * Builds chart XML for a pie of referring pages from an XML table whose first row is the total and
 * whose later rows each hold a page label in "field" and a count in "PV". The first nine page rows
 * become labelled slices. When a tenth row exists, a sliced "其它" slice takes the rest of the
 * total. With no page rows the chart gets a single "无数据" slice of value 1.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;

namespace draribex.Count.Chart
{
	public class UrlFromDetailChart
	{
       public string CreatSEChart(string nXMLData )
       {
         StringBuilder myBuilder =new StringBuilder() ;
         StringBuilder myTempBuilder =new StringBuilder() ;
         int myTotal = 0 , myNine=0;
         string aLabel;
         
         DataSet aDataSet = new DataSet();
         aDataSet.ReadXml( XmlReader.Create(new StringReader( nXMLData )) );
         DataTable myDataTable = aDataSet.Tables[0] ;
         

         // The caption and style attributes are fixed; only the set elements appended below change
         // with the data.
         myBuilder.Append( "<chart caption='来路页面统计' showLabels='1' showToolTip='1' palette='4' decimals='0' " );
         myBuilder.Append( "enableSmartLabels='1' enableRotation='0' " ); 
         myBuilder.Append( "bgColor='99CCFF,FFFFFF' bgAlpha='40,100' bgRatio='0,100' bgAngle='360' showBorder='1' " ); 
         myBuilder.Append( "startingAngle='70' " );
         myBuilder.Append( ">" );
         
         if ( ! ( myDataTable.Rows.Count < 1 ) )
         {
            // Row 0 is the total row; the "其它" slice gets what the listed pages leave of its PV.
            // When that PV is the string "0", both stay zero.
            if ( myDataTable.Rows[0]["PV"].ToString() !="0" )
            {
              myTotal = Convert.ToInt32( myDataTable.Rows[0]["PV"]) ;
              myNine = myTotal ;
            }
            for (int i=1; !( i>myDataTable.Rows.Count-1 ) ; i++)
            {
                aLabel = myDataTable.Rows[i]["field"].ToString();
                                  
                // Characters that could break the single-quoted label attribute or the markup
                // around it are removed, not escaped.
                aLabel = aLabel.Replace("<","");
                aLabel = aLabel.Replace(">","");
                aLabel = aLabel.Replace("&","");
                aLabel = aLabel.Replace("'","");
                aLabel = aLabel.Replace("'","");
                aLabel = aLabel.Replace("%","");
                aLabel = aLabel.Replace("=","");
                aLabel = aLabel.Replace("?","");
                             
                
                // A label of 41 characters or more is cut to its first 39; one of exactly 40 stays
                // whole.
                if (aLabel.Length>40)
                {
                   aLabel = aLabel.Substring (0,39) ;
                }               


                myTempBuilder.AppendFormat ("<set label='{0}' ",aLabel) ;
                myTempBuilder.AppendFormat (" value='{0}' />  ",myDataTable.Rows[i]["PV"].ToString()) ;
                // Convert.ToInt32 throws here if a row's PV is not numeric, so every listed row
                // must carry a number.
                myNine -= Convert.ToInt32(myDataTable.Rows[i]["PV"]) ;

                //只保留前10名
                if ( i >=9)
                {
                   myTempBuilder.AppendFormat ("<set label='其它' ") ;
                   myTempBuilder.AppendFormat (" value='{0}' isSliced='1'/>  ",
                                               myNine.ToString()) ;
                   break;
                }
                
            }
         }
                  
         // The builder is empty when the table has only the total row or no rows at all.
         if ( myTempBuilder.ToString() =="" )
         {
            myTempBuilder.Append ( "<set label='无数据' value='1'/>" );
         }
          
         myBuilder.Append ( myTempBuilder.ToString() );
         myBuilder.Append( "</chart>" );
		   return myBuilder.ToString() ;
      }
	}
}
