/*
 * On postback, empties the application cache: it walks the cache's enumerator and removes every
 * entry by its key; a first GET request leaves the cache untouched.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

public partial class ClearCache : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Page.IsPostBack)
        {            
 
            IDictionaryEnumerator cacheEnum = Cache.GetEnumerator();             
            while (cacheEnum.MoveNext())             
            {
                Cache.Remove(cacheEnum.Key.ToString());
            }
        }

      
       
    }
    
}
