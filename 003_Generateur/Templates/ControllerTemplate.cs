/*
 * Template for an API controller that serves GET for the list and for one id, POST and DELETE
 * under api/{{routeName}}/{{ClassName}}. Each action forwards to the matching method of the
 * service injected through the constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using {{projectName}}.Dto.{{routeName}};
using {{projectName}}.Service.{{routeName}};

namespace {{projectName}}.Api.Controllers.{{routeName}}
{
    [ApiController]
    [Route("api/{{routeName}}/{{ClassName}}")]
    public class {{ClassName}}Controller : ControllerBase
    {
        private readonly {{ClassName}}Service _service;

        public {{ClassName}}Controller({{ClassName}}Service service)
        {
            _service = service;
        }

        [HttpGet]
        public IEnumerable<{{ClassName}}Dto> GetAll() => _service.GetAll();

        [HttpGet("{id}")]
        public ActionResult<{{ClassName}}Dto> Get({{TKey}} id)
        {
            var dto = _service.Get(id);
            // An unknown id gives 404; otherwise the dto is converted implicitly to the
            // ActionResult and sent with status 200.
            return dto == null ? NotFound() : dto;
        }

        [HttpPost]
        public {{TKey}} Post({{ClassName}}Dto dto) => _service.Save(dto);

        [HttpDelete("{id}")]
        public void Delete({{TKey}} id) => _service.Delete(id);
    }
}
