// Stand-in for the Furion framework (not served): friendly exceptions, answered over HTTP as 400 with code and message.
using System.ComponentModel;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Furion.FriendlyException
{
    /// <summary>
    /// 友好异常
    /// </summary>
    public class AppFriendlyException : Exception
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AppFriendlyException(string message, object? errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// 错误码
        /// </summary>
        public object? ErrorCode { get; }
    }

    /// <summary>
    /// 抛异常静态类
    /// </summary>
    public static class Oops
    {
        /// <summary>
        /// 创建友好异常：错误码枚举取其 [Description] 作为消息，字符串即为消息
        /// </summary>
        public static AppFriendlyException Oh(object error)
        {
            // This stub takes no message format arguments, unlike Furion's Oops.Oh, which accepts
            // them.
            if (error is Enum code)
            {
                var description = code.GetType().GetField(code.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                    .OfType<DescriptionAttribute>().FirstOrDefault()?.Description;
                return new AppFriendlyException(description ?? code.ToString(), code);
            }
            return new AppFriendlyException(error?.ToString() ?? string.Empty, null);
        }
    }

    /// <summary>
    /// 把友好异常应答为 HTTP 400
    /// </summary>
    public class FriendlyExceptionFilter : IExceptionFilter
    {
        /// <inheritdoc/>
        public void OnException(ExceptionContext context)
        {
            if (context.Exception is AppFriendlyException ex)
            {
                context.Result = new BadRequestObjectResult(new { code = ex.ErrorCode?.ToString(), message = ex.Message });
                context.ExceptionHandled = true;
            }
        }
    }
}
