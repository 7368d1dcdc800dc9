/*
 * Sends a file to the HTTP response as an MVC action result, either from a byte array held in
 * memory or from a path handed to the server to transmit. Constructors chain into two base forms,
 * one taking a path and one taking bytes, and set the content type, the file name and whether the
 * browser should download or display the file. ExecuteResult then clears the response, writes the
 * headers and the body.
 */
using System.Web; 
using System.Web.Mvc; 
using System.IO; 

namespace FoundationLib.Web.Mvc 
{ 
    public class BinaryResult : ActionResult 
    { 
        string contentType;
        string path;
        byte[] content;
        bool isAttachment;
        string filename;
        private BinaryResult()
        {
        }

        public BinaryResult(string contentType, string path, bool isAttachment)
            : this()
        {
            this.path = path;
            this.contentType = contentType;
            this.isAttachment = isAttachment;
            // The download name defaults to the last segment of the path, so "~/files/report.pdf"
            // gives "report.pdf"; overloads that take a filename replace it afterwards.
            this.filename = Path.GetFileName(path);
        }

        public BinaryResult(string contentType, string path)
            : this(contentType, path, false)
        {
        }

        public BinaryResult(string contentType, byte[] content, string filename, bool isAttachment)
            : this(contentType, content)
        {
            this.isAttachment = isAttachment;
            this.filename = filename;
        }

        public BinaryResult(string contentType, byte[] content, string filename)
            : this(contentType, content, filename, false)
        {
        }


        /// <summary>
        /// Leaves filename null, so no content-disposition header is sent for this form.
        /// </summary>
        public BinaryResult(string contentType, byte[] content)
            : this()
        {
            this.contentType = contentType;
            this.content = content;
        }


        public BinaryResult(string contentType, string path, string filename, bool isAttachment)
            : this(contentType, path, isAttachment)
        {
            this.filename = filename;
        }

        public BinaryResult(string contentType, string path, string filename)
            :this(contentType,path,filename,false)
        {
        }
        
        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.Clear();
            // Caching is switched off only over plain HTTP; over HTTPS the cache setting is left
            // as it was.
            if (!context.HttpContext.Request.IsSecureConnection)
            {
                response.Cache.SetCacheability(HttpCacheability.NoCache);
            }
            response.ContentType = contentType;
            if (!string.IsNullOrWhiteSpace(filename))
            {
                // The name is quoted, and given again percent-encoded in UTF-8 for names beyond
                // ASCII.
                response.Headers.Add("content-disposition", string.Format("{0};filename=\"{1}\";filename*=UTF-8''{2}", isAttachment ? "attachment" : "inline", filename, System.Uri.EscapeDataString(filename)));
            }

            // Bytes take priority; the path is used only when no byte array was given.
            if (content != null)
            {
                using (var source = new MemoryStream(content))
                {
                    source.WriteTo(response.OutputStream);
                }
            }
            else
            {
                // The path is first turned into a content URL for the current application, so a
                // "~/" prefix is expanded before transmitting.
                response.TransmitFile(UrlHelper.GenerateContentUrl(path, context.HttpContext));
            }
        }
    } 
} 
