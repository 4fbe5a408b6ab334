/*
 * Saves a base64 image posted as form fields into the site's files folder under the posted PNG
 * name, replying 400 for a missing or non-PNG name and 200 after writing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Hosting;
using System.Web.Http;

namespace WebApplication1.Controllers
{
    public class ExportController : ApiController
    {
        [System.Web.Http.HttpPost]
        public HttpResponseMessage File(FormDataCollection values)
        {
            var contenttype = values.Get("contentType");
            var base64 = values.Get("base64");
            // GetFileName keeps only the last path segment, so the name joined to the folder below
            // carries no directories.
            string fileName = Path.GetFileName(values.Get("fileName"));
            if (string.IsNullOrEmpty(fileName) || !string.Equals(Path.GetExtension(fileName), ".png", StringComparison.OrdinalIgnoreCase))
            {
                return new HttpResponseMessage { StatusCode = HttpStatusCode.BadRequest };
            }
            var bytes = Convert.FromBase64String(base64);
            System.IO.File.WriteAllBytes(HostingEnvironment.MapPath("~/files") + "\\" + fileName, bytes);
            return new HttpResponseMessage { StatusCode = HttpStatusCode.OK };
        }
    }
}
