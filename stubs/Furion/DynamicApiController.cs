// Stand-in for the Furion framework (not served): dynamic API controllers, routed as api/{Module}/{Controller}/{Action}.
using System.ComponentModel;
using System.Reflection;
using Furion.DynamicApiController;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Routing;

namespace Furion.DynamicApiController
{
    /// <summary>
    /// 动态 API 控制器标记
    /// </summary>
    public interface IDynamicApiController { }

    /// <summary>
    /// 把带 [ApiDescriptionSettings] 或实现 IDynamicApiController 的公开类当作控制器
    /// </summary>
    public class DynamicApiControllerFeatureProvider : ControllerFeatureProvider
    {
        /// <inheritdoc/>
        protected override bool IsController(TypeInfo typeInfo) => IsDynamicController(typeInfo);

        /// <summary>
        /// 是否动态 API 控制器
        /// </summary>
        public static bool IsDynamicController(Type type)
            => type.IsClass && type.IsPublic && !type.IsAbstract && !type.IsGenericTypeDefinition
               && (type.IsDefined(typeof(Microsoft.AspNetCore.Mvc.ApiDescriptionSettingsAttribute), false) || typeof(IDynamicApiController).IsAssignableFrom(type));
    }

    /// <summary>
    /// 动态 API 路由约定：api/{Module}/{Controller}/{Action}
    /// </summary>
    public class DynamicApiControllerConvention : IApplicationModelConvention
    {
        /// <inheritdoc/>
        public void Apply(ApplicationModel application)
        {
            foreach (var controller in application.Controllers.Where(c => DynamicApiControllerFeatureProvider.IsDynamicController(c.ControllerType)))
            {
                var module = controller.ControllerType.GetCustomAttribute<Microsoft.AspNetCore.Mvc.ApiDescriptionSettingsAttribute>(false)?.Module;
                var name = controller.ControllerType.Name;
                // Only a trailing Service is removed in this stub, while Furion also strips
                // suffixes such as AppService and Controller.
                controller.ControllerName = name.EndsWith("Service") && name.Length > "Service".Length ? name[..^"Service".Length] : name;
                foreach (var action in controller.Actions)
                {
                    var method = action.ActionMethod;
                    action.ActionName = method.GetCustomAttribute<Microsoft.AspNetCore.Mvc.ApiDescriptionSettingsAttribute>()?.Name
                        ?? (method.Name.EndsWith("Async") ? method.Name[..^"Async".Length] : method.Name);
                    var template = string.Join('/', new[] { "api", module, controller.ControllerName, action.ActionName }.Where(s => !string.IsNullOrEmpty(s)));
                    foreach (var selector in action.Selectors)
                    {
                        selector.AttributeRouteModel = new AttributeRouteModel { Template = template };
                        if (!selector.ActionConstraints.OfType<HttpMethodActionConstraint>().Any())
                        {
                            // In this stub only a Get prefix gives GET, and every other method
                            // gets POST. Furion instead maps name prefixes to verbs, for example
                            // Update to PUT and Delete or Remove to DELETE.
                            var verb = method.Name.StartsWith("Get") ? "GET" : "POST";
                            selector.ActionConstraints.Add(new HttpMethodActionConstraint(new[] { verb }));
                            selector.EndpointMetadata.Add(new HttpMethodMetadata(new[] { verb }));
                        }
                    }
                    foreach (var parameter in action.Parameters.Where(p => p.BindingInfo?.BindingSource == null && p.ParameterType != typeof(CancellationToken)))
                    {
                        var simple = TypeDescriptor.GetConverter(parameter.ParameterType).CanConvertFrom(typeof(string));
                        parameter.BindingInfo ??= new BindingInfo();
                        parameter.BindingInfo.BindingSource = simple ? BindingSource.Query : BindingSource.Body;
                    }
                }
            }
        }
    }
}

namespace Microsoft.AspNetCore.Mvc
{
    /// <summary>
    /// 动态 API 描述设置：类上的 Module 为路由模块，方法上的 Name 为操作名
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ApiDescriptionSettingsAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="groups">分组</param>
        public ApiDescriptionSettingsAttribute(params string[] groups)
        {
            Groups = groups;
        }

        /// <summary>分组</summary>
        public string[] Groups { get; }

        /// <summary>名称</summary>
        public string? Name { get; set; }

        /// <summary>模块</summary>
        public string? Module { get; set; }

        /// <summary>排序</summary>
        public int Order { get; set; }
    }
}
