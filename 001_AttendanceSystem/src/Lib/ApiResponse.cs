/*
 * Generic reply wrapper holding a success flag and message, plus a single Record, a Data sequence,
 * or both. Which of these is filled depends on the constructor used. The parameterless constructor
 * leaves every member at its default, so an instance can start empty and be filled through the
 * setters.
 */
using System.Collections.Generic;

using Newtonsoft.Json;


namespace AttendanceSystem.Lib
{
    public class ApiResponse<T>
    {
        #region Constructor
        public ApiResponse() { }
        public ApiResponse(bool status, string message, T record)
        {
            IsSuccess = status;
            Message = message;
            Record = record;
        }
        /// <summary>
        /// Record is not assigned here, so it keeps default(T), which is null for reference types.
        /// </summary>
        public ApiResponse(bool status, string message, IEnumerable<T> data)
        {
            IsSuccess = status;
            Message = message;
            Data = data;
        }
        public ApiResponse(bool status, string message, IEnumerable<T> data, T record)
        {
            IsSuccess = status;
            Message = message;
            Data = data;
            Record = record;
        }
        #endregion

        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public T Record { get; set; }
        public IEnumerable<T> Data { get; set; }
    }

}
