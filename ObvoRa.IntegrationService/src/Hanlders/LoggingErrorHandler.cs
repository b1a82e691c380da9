/*
 * Handles Nancy 500 results. It logs the exception held in the context items under ERROR_EXCEPTION
 * and then replaces the response. If the inner exception is a JsonReaderException, the reply
 * becomes a bare 400. Anything else becomes an OperationResult JSON body with Result -1 and a
 * single error message.
 */
using System;
using System.Collections.Generic;
using log4net;
using Nancy;
using Nancy.ErrorHandling;
using Nancy.Responses;
using Newtonsoft.Json;
using ObvoRa.IntegrationDataModel.Model;

namespace ObvoRa.IntegrationService.Hanlders
{
    public class LoggingErrorHandler : IStatusCodeHandler
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(LoggingErrorHandler));
            
        public void Handle(HttpStatusCode statusCode, NancyContext context)
        {
            object existing;
            // TryGetValue leaves existing null when the key is absent, so exception can be null
            // here; the null-conditional check below then takes the generic branch.
            context.Items.TryGetValue("ERROR_EXCEPTION", out existing);
            var exception = existing as Exception;

            _logger.Error("Unhandled error", exception);

            // A malformed request body thrown from a route arrives wrapped, so the JSON parser
            // error is looked for as the inner exception, not the outer one.
            if (exception?.InnerException is JsonReaderException)
            {
                context.Response = new Response
                {
                    StatusCode = HttpStatusCode.BadRequest
                };
            }
            else
            {
                var response = new JsonResponse(new OperationResult
                {
                    Result = -1,
                    Errors = new List<OperationError>()
                    {
                        new OperationError()
                        {
                            Message = "Wystąpił nieobsłużony błąd, szczegóły w logu serwisu."
                        }
                    }
                }, new DefaultJsonSerializer())
                {
                    // The generic failure is sent as HTTP 200, so callers must detect it from
                    // Result being -1 rather than from the status code.
                    StatusCode = HttpStatusCode.OK
                };

                context.Response = response;
            }
        }

        /// <summary>
        /// Whether the status code handler will handle the given status code.
        /// </summary>
        /// <param name="statusCode"><see cref="HttpStatusCode"/> that has been set.</param>
        /// <param name="context">Current context</param>
        /// <returns>True if the handler can manage the status code, false otherwise.</returns>
        public bool HandlesStatusCode(HttpStatusCode statusCode, NancyContext context)
        {
            return statusCode == HttpStatusCode.InternalServerError;
        }
    }
}
